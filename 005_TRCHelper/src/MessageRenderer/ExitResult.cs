/*
 * Outcomes of a message. Count is 2, counting Resume and Quit, and None follows it with the value
 * 3.
 */
namespace TRC_Helper.MessageRenderer
{
	public enum ExitResult
	{
		Resume,
		Quit,
		Count,
		None
	}
}
