/*
 * Kinds of busy message; Count comes last, so it equals the number of kinds (one).
 */
namespace TRC_Helper.BusyMessages
{
	public enum BusyMessageType
	{
		ControllerDisconnect,
		Count
	}
}
