/*
 * Fetches an inbox and passes the response's p value, an error type and a list of strings to a
 * DEL_ServerRespondedToPixBoxMessageQuery delegate. DoRequest copies the packet's r list into
 * messages_to_remove before submitting the packet through SpringCommManager. As a result, every
 * callback, including the failure callbacks, hands that same list back to the caller.
 */
using Newtonsoft.Json;
using BrasaVel.Server;
using System.Collections.Generic;//needed for list
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;

namespace BrasaVel.ServerQuery
{
	internal class DoGetInbox
	{
		DEL_ServerRespondedToPixBoxMessageQuery delegateCallback;

		/// <summary>
		/// Public, and set from the packet's r in DoRequest; it holds the same List reference, not
		/// a copy, so later changes to either are visible in both.
		/// </summary>
		public List<string> messages_to_remove;

		public DoGetInbox (GetInbox dataRequest, DEL_ServerRespondedToPixBoxMessageQuery inDelegate)
		{
			this.delegateCallback = inDelegate;
			DoRequest (dataRequest);
		}

		void DoRequest(GetInbox dataRequest)
		{
			// Set before the request is sent so the immediate failure path below already has it.
			this.messages_to_remove = dataRequest.r;

			SocialType typeForSocialInbox = SocialTypes.GetSocialTypeFromID (dataRequest.i);
			
			if(false == SpringCommManager.Singleton.DoRequest<GetInboxResponse, GetInbox> (dataRequest, CallToDelegate)) {
				// A false return is reported as NoInternet with a null payload, without waiting
				// for CallToDelegate.
				delegateCallback (null, ServerRequestErrorType.NoInternet, messages_to_remove);
			}
		}

		void CallToDelegate(object inResponse)
		{
			GetInboxResponse inboxResponse = inResponse as GetInboxResponse;
			if (null != inboxResponse) {
				delegateCallback (inboxResponse.p, ServerRequestErrorType.NoError_EverythingIsGreat, messages_to_remove);
			} else {
				ErrorDataPacket error = inResponse as ErrorDataPacket;
				// No-connection is matched on the literal text "NOT CONNECTED TO INTERNET"; a
				// reply of neither expected type also counts as NoInternet.
				if (error == null || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET" ) {
					delegateCallback (null, ServerRequestErrorType.NoInternet, messages_to_remove);
				} else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					delegateCallback (null, ServerRequestErrorType.ServerTimeOut, messages_to_remove);
				} else {
					delegateCallback (null, ServerRequestErrorType.Unassigned_None, messages_to_remove);
				}
			}
		}
	}
}
