/*
 * Turns a public alert type into the matching message-renderer activation. The permanent
 * account-conflict alert opens the fixed account-conflict message and ignores Heading and Body.
 * The other three listed types pass them on as a text block. Any other alert type shows nothing.
 */
using GalvoVio;

namespace TRC_Helper.MessageRenderer.Alert {
	class AlertHandler {
		internal static void SetUpAlert(AlertType alertType, Message_Renderer messagerenderer, SpringFont gamefont, string Heading, string Body) {
			if (alertType == AlertType.AccountConflict_PermaLock) {
				messagerenderer.ActivateMessageRenderer(MessageType.AccountConflictMobile, gamefont);
			} else if (alertType == AlertType.TextBlock_BodyHeading) {
				messagerenderer.ActivateMessageRenderer_TextBlock(MessageType.TextBlockWithContinueButton, gamefont, Heading, Body);
			} else if (alertType == AlertType.UpdateYourGame) {
				messagerenderer.ActivateMessageRenderer_TextBlock(MessageType.UpdateYourGame, gamefont, Heading, Body);
			} else if (alertType == AlertType.SaveVersionFromFuture) {
				messagerenderer.ActivateMessageRenderer_TextBlock(MessageType.SaveVersionFromFuture, gamefont, Heading, Body);
			}
		}
	}
}
