/*
 * Sends a join-party request and reports to a DEL_ServerRespondedToJoinParty delegate with a
 * ServerRespondedToJoinPartyRequest. The constructor keeps the party type from the packet's t
 * field, so every outcome names the party type asked for, including the immediate NoInternet when
 * SpringCommManager's DoRequest returns false. DelegateCallback treats a typed response as success
 * only when its s value is true, and then forwards its c, n, mp and mr values. All other outcomes
 * pass false and four nulls.
 */
using System;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoJoinParty
	{
		DEL_ServerRespondedToJoinParty delegateCallback;
		PartyType typeRequested;

		public DoJoinParty (JoinParty inRequest, DEL_ServerRespondedToJoinParty inDelegate)
		{
			this.typeRequested = (PartyType)inRequest.t;
			this.delegateCallback = inDelegate;

			DoRequest (inRequest);
		}

		void DoRequest(JoinParty inRequest)
		{
			if(false == SpringCommManager.Singleton.DoRequest<JoinPartyResponse, JoinParty> (inRequest, DelegateCallback)) {
				delegateCallback (new ServerRespondedToJoinPartyRequest (ServerRequestErrorType.NoInternet, false, typeRequested, null, null, null, null));
			}
		}

		void DelegateCallback(Object resp)
		{
			JoinPartyResponse serverResponse = resp as JoinPartyResponse;
			if (null != serverResponse) {
				// A JoinPartyResponse with s false is reported as Unassigned_None, the same error
				// type as an unrecognised ErrorDataPacket, not as a network problem.
				if (true == serverResponse.s) {
					delegateCallback (new ServerRespondedToJoinPartyRequest (ServerRequestErrorType.NoError_EverythingIsGreat, true, typeRequested, serverResponse.c, serverResponse.n, serverResponse.mp, serverResponse.mr));
				} else {
					delegateCallback (new ServerRespondedToJoinPartyRequest (ServerRequestErrorType.Unassigned_None, false, typeRequested, null, null, null, null));
				}
			} else {
				ErrorDataPacket error = resp as ErrorDataPacket;
				// A reply that is neither JoinPartyResponse nor ErrorDataPacket is reported as
				// NoInternet.
				if (error == null || error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.NO_CONNECTION) {
					delegateCallback (new ServerRespondedToJoinPartyRequest (ServerRequestErrorType.NoInternet, false, typeRequested, null, null, null, null));
				}else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					delegateCallback (new ServerRespondedToJoinPartyRequest (ServerRequestErrorType.ServerTimeOut, false, typeRequested, null, null, null, null));
				} else {
					delegateCallback (new ServerRespondedToJoinPartyRequest (ServerRequestErrorType.Unassigned_None, false, typeRequested, null, null, null, null));
				}
			}
		}
	}
}
