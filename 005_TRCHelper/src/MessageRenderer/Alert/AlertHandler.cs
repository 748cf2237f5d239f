/*
 * Turns an alert type into the matching message-renderer activation. Account conflict ignores
 * Heading and Body and uses the plain activation. The text-block, update and save-version alerts
 * pass both strings to the text-block activation with their own message type. Any other alert type
 * does nothing.
 */
using GalvoVio;
using TRC_Helper.MessageRenderer;
namespace TRC_Helper.MessageRenderer.Alert
{
    class AlertHandler
    {

        internal static void SetUpAlert(AlertType alertType, Message_Renderer messagerenderer, SpringFont gamefont,string Heading, string Body)
        {
            switch(alertType)
            {
                case AlertType.AccountConflict_PermaLock:
                    {
                        messagerenderer.ActivateMessageRenderer(MessageType.AccountConflictMobile, gamefont);
                        break;
                    }
                case AlertType.TextBlock_BodyHeading:
                    {
                        messagerenderer.ActivateMessageRenderer_TextBlock(MessageType.TextBlockWithContinueButton, gamefont, Heading, Body);
                        break;
                    }
                case AlertType.UpdateYourGame:
                    {
                        messagerenderer.ActivateMessageRenderer_TextBlock(MessageType.UpdateYourGame, gamefont, Heading, Body);
                        break;
                    }
                case AlertType.SaveVersionFromFuture:
                    {
                        messagerenderer.ActivateMessageRenderer_TextBlock(MessageType.SaveVersionFromFuture, gamefont, Heading, Body);
                        break;
                    }
            }
        }
    }
}
