/*
 * Asks the server to kick a user from a party and reports to a
 * DEL_ServerRespondedToKickUserFromParty delegate. The whole request packet is kept, so
 * DelegateCallback can echo its t, c and m values into every
 * ServerRespondedToKickUserFromPartyRequest, whether the reply succeeded, timed out or failed.
 * Only the immediate failure, when SpringCommManager's DoRequest returns false, uses
 * PartyType.None and nulls instead of the packet values.
 */
using System;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoKickUserFromParty
	{
		DEL_ServerRespondedToKickUserFromParty delegateCallback;
		/// <summary>
		/// Kept for the reply handler, which takes t, c and m from the request rather than from the
		/// response.
		/// </summary>
		KickUserFromParty req;

		public DoKickUserFromParty (KickUserFromParty inRequest, DEL_ServerRespondedToKickUserFromParty inCallback)
		{
			// Assigned before DoRequest so both fields exist when a reply or an immediate failure
			// arrives.
			this.req = inRequest;
			this.delegateCallback = inCallback;
			DoRequest (inRequest);
		}

		void DoRequest(KickUserFromParty inRequest)
		{
			if(false == SpringCommManager.Singleton.DoRequest<KickUserFromPartyResponse, KickUserFromParty> (inRequest, DelegateCallback)) {
				// This path does not read req, so it reports PartyType.None, false and nulls even
				// though the packet is at hand.
				delegateCallback (new ServerRespondedToKickUserFromPartyRequest (ServerRequestErrorType.NoInternet, PartyType.None, false, null, null));
			}
		}

		void DelegateCallback(Object response)
		{
			KickUserFromPartyResponse success = response as KickUserFromPartyResponse;
			if (null != success) {
				// The error type is NoError_EverythingIsGreat for any typed reply, even when s is
				// false; s is passed on separately.
				ServerRespondedToKickUserFromPartyRequest request = new ServerRespondedToKickUserFromPartyRequest (ServerRequestErrorType.NoError_EverythingIsGreat, (PartyType)req.t, success.s, req.c, req.m);
				delegateCallback (request);
				return;
			} else {
				ErrorDataPacket error = response as ErrorDataPacket;
				// Unlike the immediate failure, these error results still carry the packet's t, c
				// and m; a reply of neither type counts as NoInternet.
				if (error == null || error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.NO_CONNECTION) {
					ServerRespondedToKickUserFromPartyRequest request = new ServerRespondedToKickUserFromPartyRequest (ServerRequestErrorType.NoInternet, (PartyType)req.t, false, req.c, req.m);
					delegateCallback (request);
					return;
				}else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					ServerRespondedToKickUserFromPartyRequest request = new ServerRespondedToKickUserFromPartyRequest (ServerRequestErrorType.ServerTimeOut, (PartyType)req.t, false, req.c, req.m);
					delegateCallback (request);
					return;
				} else {
					ServerRespondedToKickUserFromPartyRequest request = new ServerRespondedToKickUserFromPartyRequest (ServerRequestErrorType.Unassigned_None, (PartyType)req.t, false, req.c, req.m);
					delegateCallback (request);
					return;
				}
			}
		}
	}
}
