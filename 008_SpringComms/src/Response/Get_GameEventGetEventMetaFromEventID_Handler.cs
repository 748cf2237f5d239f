/*
 * Declares a handler with no members of its own, typed by ClientResponseHandler to
 * Get_GameEventGetEventMetaFromEventID_Response.
 */
using Spring.DataBinding.Data;

namespace Spring.Comms.Response
{
	public class Get_GameEventGetEventMetaFromEventID_Handler : ClientResponseHandler<Get_GameEventGetEventMetaFromEventID_Response>
	{
	}
}
