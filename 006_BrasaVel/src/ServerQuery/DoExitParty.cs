/*
 * Sends an ExitParty packet through SpringCommManager.Singleton and reports the outcome to the
 * caller's delegate as one ServerRespondedToExitPartyRequest. The constructor stores the party
 * type and the delegate, then calls DoRequest. DoRequest either registers CallToDelegate as the
 * reply handler or, when the send is refused, reports NoInternet at once. CallToDelegate maps a
 * typed response to success, and an ErrorDataPacket to NoInternet, ServerTimeOut or
 * Unassigned_None.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoExitParty
	{
		private DEL_ServerRespondedToExitParty delegateCallback;
		private PartyType partyToRemove;
		public DoExitParty(ExitParty inDataRequest, DEL_ServerRespondedToExitParty inDelegate)
		{
			// Set before DoRequest because both the refused-send path and CallToDelegate read it;
			// the raw t field is cast to PartyType as is.
			this.partyToRemove = (PartyType)inDataRequest.t;
			this.delegateCallback = inDelegate;
			DoRequest(inDataRequest);
		}
		
		private void DoRequest(ExitParty inDataRequest)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<ExitPartyResponse, ExitParty>(inDataRequest, new RequestProcessed(CallToDelegate), true);
			if (!requestResult)
			{
				// On a refused send the delegate runs synchronously, before the constructor has
				// returned.
				ServerRespondedToExitPartyRequest response = new ServerRespondedToExitPartyRequest(ServerRequestErrorType.NoInternet, this.partyToRemove, false);
				delegateCallback(response);
			}
		}
		
		private void CallToDelegate(object resp)
		{
			ExitPartyResponse responseData = resp as ExitPartyResponse;
			ServerRespondedToExitPartyRequest responseToDelegate = null;
			if (responseData != null)
			{
				// Only here does the server's s flag reach the caller; every failure branch passes
				// false.
				responseToDelegate = new ServerRespondedToExitPartyRequest(ServerRequestErrorType.NoError_EverythingIsGreat, partyToRemove, responseData.s);
			}
			else
			{
				ErrorDataPacket responseError = resp as ErrorDataPacket;
				// A reply of neither type leaves responseError null and is treated the same as a
				// NO_CONNECTION first entry.
				if (responseError == null || responseError.MsgHeadStacks[0] == CommsError.NO_CONNECTION)
				{
					responseToDelegate = new ServerRespondedToExitPartyRequest(ServerRequestErrorType.NoInternet, partyToRemove, false);
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					responseToDelegate = new ServerRespondedToExitPartyRequest(ServerRequestErrorType.ServerTimeOut, partyToRemove, false);
				}
				else
				{
					responseToDelegate = new ServerRespondedToExitPartyRequest(ServerRequestErrorType.Unassigned_None, partyToRemove, false);
				}
			}
			delegateCallback(responseToDelegate);
		}
	}
}
