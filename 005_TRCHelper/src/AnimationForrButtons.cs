/*
 * Lists three orders in which button animations can play: forwards loop, ping-pong and backwards
 * loop.
 */
namespace TRC_Helper
{
	public enum AnimationForrButtons
	{
		ForwardsLoop,
		PingPong,
		BackwardsLoop
	}
}
