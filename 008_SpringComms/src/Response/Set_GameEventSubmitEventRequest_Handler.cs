/*
 * Declares a handler with no members of its own, typed by ClientResponseHandler to
 * Set_GameEventSubmitEventRequest_Response.
 */
using Spring.DataBinding.Data;

namespace Spring.Comms.Response
{
	public class Set_GameEventSubmitEventRequest_Handler : ClientResponseHandler<Set_GameEventSubmitEventRequest_Response>
	{
	}
}
