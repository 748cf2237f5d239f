/*
 * Kinds of message. Count comes last, so it equals the five kinds listed before it.
 */
namespace TRC_Helper.MessageRenderer
{
	public enum MessageType
	{
		ControllerDisconnected,
		AccountConflictMobile,
		TextBlockWithContinueButton,
		UpdateYourGame,
		SaveVersionFromFuture,
		Count
	}
}
