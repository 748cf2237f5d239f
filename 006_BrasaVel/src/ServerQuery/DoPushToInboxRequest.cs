/*
 * Sends a PushToInboxV2 packet through SpringCommManager.Singleton and reports only an error type
 * to the caller's delegate. NoInternet is reported for a refused send, a reply of neither type, or
 * an ErrorDataPacket whose first entry is the literal no-connection string. A
 * PushToInboxResponseV2 gives success only when its success flag is true, and everything else
 * gives Unassigned_None.
 */
using Spring.Comms;
using Spring.Comms.Errors;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoPushToInboxRequest
	{
		private DEL_ServerRespondedToSendMessageToOtehrUser delegateCallback;
		
		public DoPushToInboxRequest(PushToInboxV2 inDataPacket, DEL_ServerRespondedToSendMessageToOtehrUser inDelegate)
		{
			this.delegateCallback = inDelegate;
			
			DoRequest(inDataPacket);
		}
		
		private void DoRequest(PushToInboxV2 inDataPacket)
		{	
			bool requestSent = SpringCommManager.Singleton.DoRequest<PushToInboxResponseV2, PushToInboxV2>(inDataPacket, new RequestProcessed(CallToDelegate), true);
			if (!requestSent)
			{
				this.delegateCallback(ServerRequestErrorType.NoInternet);
			}
		}
		
		private void CallToDelegate(object resp)
		{
			PushToInboxResponseV2 responseData = resp as PushToInboxResponseV2;
			if (responseData == null)
			{
				ErrorDataPacket responseError = resp as ErrorDataPacket;
				// There is no timeout branch, so an ErrorDataPacket whose first entry is
				// CommsError.TIMEOUT also reports Unassigned_None.
				if (responseError == null || responseError.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
				{
					this.delegateCallback(ServerRequestErrorType.NoInternet);
				}
				else
				{
					this.delegateCallback(ServerRequestErrorType.Unassigned_None);
				}
			}
			else
			{
				if (responseData.success)
				{
					this.delegateCallback(ServerRequestErrorType.NoError_EverythingIsGreat);
				}
				else
				{
					this.delegateCallback(ServerRequestErrorType.Unassigned_None);
				}
			}
		}
	}
}
