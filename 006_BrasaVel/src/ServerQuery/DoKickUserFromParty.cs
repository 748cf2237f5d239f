/*
 * Sends a KickUserFromParty packet through SpringCommManager.Singleton and reports to the caller's
 * delegate with a ServerRespondedToKickUserFromPartyRequest. The whole request is kept so the
 * reply can echo its t, c and m fields alongside the server's s flag. When the send is refused,
 * the result carries PartyType.UNKNOWN and nulls instead. Server replies and error replies both
 * echo the stored request's fields.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoKickUserFromParty
	{
		private DEL_ServerRespondedToKickUserFromParty delegateCallback;
		/// <summary>
		/// Stored before DoRequest and read only by DelegateCallback, which needs the request's t,
		/// c and m to build every reply.
		/// </summary>
		private KickUserFromParty req;
		
		public DoKickUserFromParty(KickUserFromParty inRequest, DEL_ServerRespondedToKickUserFromParty inCallback)
		{
			this.req = inRequest;
			this.delegateCallback = inCallback;
			DoRequest(inRequest);
		}
		
		private void DoRequest(KickUserFromParty inRequest)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<KickUserFromPartyResponse, KickUserFromParty>(inRequest, new RequestProcessed(DelegateCallback), true);
			if (!requestResult)
			{
				delegateCallback(new ServerRespondedToKickUserFromPartyRequest(ServerRequestErrorType.NoInternet, 
					(PartyType)PartyType.UNKNOWN, false, null, null));
			}
		}
		
		private void DelegateCallback(object response)
		{
			KickUserFromPartyResponse dataResponse = response as KickUserFromPartyResponse;
			if (dataResponse != null)
			{
				ServerRespondedToKickUserFromPartyRequest successful = 
					new ServerRespondedToKickUserFromPartyRequest(ServerRequestErrorType.NoError_EverythingIsGreat, 
					(PartyType)this.req.t, dataResponse.s, this.req.c, this.req.m);
				delegateCallback(successful);
			}
			else
			{
				ErrorDataPacket responseError = response as ErrorDataPacket;
				if (responseError == null || responseError.MsgHeadStacks[0] == CommsError.NO_CONNECTION)
				{
					ServerRespondedToKickUserFromPartyRequest noConnection = 
						new ServerRespondedToKickUserFromPartyRequest(ServerRequestErrorType.NoInternet, 
					(PartyType)this.req.t, false,this.req.c, this.req.m);
					delegateCallback(noConnection);
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					ServerRespondedToKickUserFromPartyRequest timeOut = 
						new ServerRespondedToKickUserFromPartyRequest(ServerRequestErrorType.ServerTimeOut, 
					(PartyType)this.req.t, false,this.req.c, this.req.m);
					delegateCallback(timeOut);
				}
				else
				{
					ServerRespondedToKickUserFromPartyRequest fail = 
						new ServerRespondedToKickUserFromPartyRequest(ServerRequestErrorType.Unassigned_None, 
					(PartyType)this.req.t, false,this.req.c, this.req.m);
					delegateCallback(fail);
				}
			}
		}
	}
}
