/*
 * Sends a GetParty packet through SpringCommManager.Singleton and reports to the caller's delegate
 * with a ServerRespondedToGetPartyRequest. The party type is read from the packet's t field in the
 * constructor and echoed in every result. A GetPartyResponse is unpacked field by field as f, c,
 * n, mp and mr. A refused send or an ErrorDataPacket yields false and four nulls, with the error
 * type picked from the first MsgHeadStacks entry.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoGetPartyRequest
	{
		private DEL_ServerRespondedToGetUserParty delegateCallback;
		private PartyType PartyTypeRequested;
		
		public DoGetPartyRequest(GetParty inDataPacket, DEL_ServerRespondedToGetUserParty inDelegateCallback)
		{
			// Must be set before DoRequest, because the refused-send path reads it.
			this.PartyTypeRequested = (PartyType)inDataPacket.t;
			this.delegateCallback = inDelegateCallback;
			DoRequest(inDataPacket);
		}
		
		private void DoRequest(GetParty inDataPacket)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<GetPartyResponse, GetParty>(inDataPacket, new RequestProcessed(CallToDelegate), true);
			if (!requestResult)
			{
				delegateCallback(new ServerRespondedToGetPartyRequest(
					ServerRequestErrorType.NoInternet, 
					this.PartyTypeRequested, false, null, null, null, null));
			}
		}
		
		private void CallToDelegate(object resp)
		{
			GetPartyResponse responseData = resp as GetPartyResponse;
			// Only assigned on the success path; the failure branches build their results inline
			// instead.
			ServerRespondedToGetPartyRequest responseToDelegate = null;
			
			if (responseData != null)
			{
				responseToDelegate = new ServerRespondedToGetPartyRequest(
					ServerRequestErrorType.NoError_EverythingIsGreat, 
					this.PartyTypeRequested, 
					responseData.f, responseData.c, responseData.n, responseData.mp, responseData.mr);
				delegateCallback(responseToDelegate);
			}
			else
			{
				ErrorDataPacket responseError = resp as ErrorDataPacket;
				// A reply of any other type leaves responseError null and is reported as
				// NoInternet.
				if (responseError == null || responseError.MsgHeadStacks[0] == CommsError.NO_CONNECTION)
				{
					delegateCallback(new ServerRespondedToGetPartyRequest(
						ServerRequestErrorType.NoInternet, 
						this.PartyTypeRequested, false, null, null, null, null));
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					delegateCallback(new ServerRespondedToGetPartyRequest(
						ServerRequestErrorType.ServerTimeOut, 
						this.PartyTypeRequested, false, null, null, null, null));
				}
				else
				{
					delegateCallback(new ServerRespondedToGetPartyRequest(
						ServerRequestErrorType.Unassigned_None, 
						this.PartyTypeRequested, false, null, null, null, null));
				}
			}
		}
	}
}
