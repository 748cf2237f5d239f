/*
 * Sends one exit-party request and reports its outcome to the caller's delegate as a
 * ServerRespondedToExitPartyRequest. The constructor captures the party type and the delegate,
 * then DoRequest hands the packet to SpringCommManager with CallToDelegate as the reply handler.
 * If that call returns false, the failure is reported at once as NoInternet. CallToDelegate turns
 * a typed response or an ErrorDataPacket into an error type, so every result names the party type
 * the caller asked to leave.
 */
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using Newtonsoft.Json;
using BrasaVel.ServerQuery.Party;

namespace BrasaVel.ServerQuery
{
	internal class DoExitParty
	{
		DEL_ServerRespondedToExitParty delegateCallback;

		PartyType partyToRemove;

		public DoExitParty (ExitParty inDataRequest, DEL_ServerRespondedToExitParty inDelegate)
		{
			// Both fields are set before DoRequest runs because its immediate failure path reads
			// them; assigning them afterwards would invoke a null delegate.
			this.partyToRemove = (PartyType)inDataRequest.t;
			this.delegateCallback = inDelegate;

			DoRequest (inDataRequest);
		}

		void DoRequest(ExitParty inDataRequest)
		{
			if(false == SpringCommManager.Singleton.DoRequest<ExitPartyResponse, ExitParty> (inDataRequest, CallToDelegate)) {
				ServerRespondedToExitPartyRequest request = new ServerRespondedToExitPartyRequest (BrasaVel.Server.ServerRequestErrorType.NoInternet, this.partyToRemove, false);
				delegateCallback (request);
			}
		}

		void CallToDelegate(object resp)
		{
			ExitPartyResponse success = resp as ExitPartyResponse;
			ServerRespondedToExitPartyRequest request = null;
			if (null != success) {
				// Only this path forwards the response's s value; every failure path passes false
				// in its place.
				request = new ServerRespondedToExitPartyRequest (BrasaVel.Server.ServerRequestErrorType.NoError_EverythingIsGreat, partyToRemove, success.s);
			} else {
				ErrorDataPacket error = resp as ErrorDataPacket;
				// A reply that is neither ExitPartyResponse nor ErrorDataPacket also lands here,
				// so it is reported the same way as a lost connection.
				if (error == null || error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.NO_CONNECTION) {
					request = new ServerRespondedToExitPartyRequest (BrasaVel.Server.ServerRequestErrorType.NoInternet, partyToRemove, false);
				}else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					request = new ServerRespondedToExitPartyRequest (BrasaVel.Server.ServerRequestErrorType.ServerTimeOut, partyToRemove, false);
				} else {
					// Any other first entry in MsgHeadStacks becomes Unassigned_None with false.
					request = new ServerRespondedToExitPartyRequest (BrasaVel.Server.ServerRequestErrorType.Unassigned_None, partyToRemove, false);
				}
			}

			delegateCallback (request);
		}
	}
}
