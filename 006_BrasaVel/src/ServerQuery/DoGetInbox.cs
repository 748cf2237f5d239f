/*
 * Sends a GetInboxV2 packet through SpringCommManager.Singleton and reports back through a
 * three-argument delegate. The delegate receives the packages list or null, an error type, and the
 * request's remove list. The remove list is stored in a public field before sending, so each
 * callback, including the refused-send one, can echo it to the caller.
 */
using System.Collections.Generic;

using Spring.Comms;
using Spring.Comms.Errors;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoGetInbox
	{
		private DEL_ServerRespondedToPixBoxMessageQuery delegateCallback;
		/// <summary>
		/// Holds the same list reference as the request's remove field, and is set in DoRequest
		/// rather than in the constructor.
		/// </summary>
		public List<string> messages_to_remove ;
		
		public DoGetInbox(GetInboxV2 dataRequest, DEL_ServerRespondedToPixBoxMessageQuery inDelegate)
		{
			this.delegateCallback = inDelegate;
			
			DoRequest(dataRequest);
		}
		
		private void DoRequest(GetInboxV2 dataRequest)
		{
			this.messages_to_remove = dataRequest.remove;
			SocialType type = SocialTypes.GetSocialTypeFromID(dataRequest.pixid);
			
			bool requestSent = SpringCommManager.Singleton.DoRequest<GetInboxResponseV2, GetInboxV2>(dataRequest, new RequestProcessed(CallToDelegate), true);
			if (!requestSent)
			{
				this.delegateCallback(null, ServerRequestErrorType.NoInternet, messages_to_remove);
			}
		}
		
		private void CallToDelegate(object inResponse)
		{	
			GetInboxResponseV2 responseData = inResponse as GetInboxResponseV2;
			if (responseData != null)
			{
				delegateCallback(responseData.packages, ServerRequestErrorType.NoError_EverythingIsGreat, messages_to_remove);
			}
			else
			{
				ErrorDataPacket responseError = inResponse as ErrorDataPacket;
				// Here the no-connection test compares against a string literal rather than
				// CommsError.NO_CONNECTION.
				if (responseError == null || responseError.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
				{
					delegateCallback(null, ServerRequestErrorType.NoInternet, messages_to_remove);
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					delegateCallback(null, ServerRequestErrorType.ServerTimeOut, messages_to_remove);
				}
				else
				{
					delegateCallback(null, ServerRequestErrorType.Unassigned_None, messages_to_remove);
				}
			}
		}
	}
}
