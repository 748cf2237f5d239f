/*
 * Requests the caller's party of a given type and reports back through a
 * DEL_ServerRespondedToGetUserParty delegate with a ServerRespondedToGetPartyRequest. The
 * constructor saves the party type from the packet's t field and the delegate, then DoRequest
 * submits the packet via SpringCommManager with CallToDelegate as the handler. A typed response
 * forwards its f, c, n, mp and mr values. NoInternet, ServerTimeOut and Unassigned_None results
 * carry false and four nulls instead.
 */
using Spring.Comms;
using Spring.DataBinding.Data;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoGetPartyRequest
	{
		DEL_ServerRespondedToGetUserParty delegateCallback;

		PartyType PartyTypeRequested;

		public DoGetPartyRequest (GetParty inDataPacket, DEL_ServerRespondedToGetUserParty inDelegateCallback)
		{
			// Stored before DoRequest because the immediate failure path below reads it.
			this.PartyTypeRequested = (PartyType)inDataPacket.t;
			this.delegateCallback = inDelegateCallback;

			DoRequest (inDataPacket);
		}

		void DoRequest(GetParty inDataPacket)
		{
			if(false == SpringCommManager.Singleton.DoRequest<GetPartyResponse, GetParty> (inDataPacket, CallToDelegate)) {
				delegateCallback (new ServerRespondedToGetPartyRequest (ServerRequestErrorType.NoInternet, PartyTypeRequested, false, null, null, null, null));
			}
		}

		void CallToDelegate(object resp)
		{
			GetPartyResponse success = resp as GetPartyResponse;
			if (null != success) {
				// No value of the response is tested here, so NoError_EverythingIsGreat is
				// reported for any typed reply and f is left for the caller to inspect.
				ServerRespondedToGetPartyRequest request = new ServerRespondedToGetPartyRequest (ServerRequestErrorType.NoError_EverythingIsGreat, PartyTypeRequested, success.f, success.c, success.n, success.mp, success.mr);
				delegateCallback (request);
			} else {
				ErrorDataPacket error = resp as ErrorDataPacket;
				// A reply of neither expected type is reported as NoInternet, the same as a
				// NO_CONNECTION head.
				if (error == null || error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.NO_CONNECTION) {
					delegateCallback (new ServerRespondedToGetPartyRequest (ServerRequestErrorType.NoInternet, PartyTypeRequested, false, null, null, null, null));
				}else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					delegateCallback (new ServerRespondedToGetPartyRequest (ServerRequestErrorType.ServerTimeOut, PartyTypeRequested, false, null, null, null, null));
				} else {
					delegateCallback (new ServerRespondedToGetPartyRequest (ServerRequestErrorType.Unassigned_None, PartyTypeRequested, false, null, null, null, null));
				}
			}
		}
	}
}
