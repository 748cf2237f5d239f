/*
 * Declares a handler with no members of its own, typed by ClientResponseHandler to
 * Get_GameEventLeaderBoard_Response.
 */
using Spring.DataBinding.Data;

namespace Spring.Comms.Response
{
	public class Get_GameEventLeaderBoard_Handler : ClientResponseHandler<Get_GameEventLeaderBoard_Response>
	{
	}
}
