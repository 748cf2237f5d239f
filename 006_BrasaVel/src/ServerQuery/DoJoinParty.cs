/*
 * Sends a JoinParty packet through SpringCommManager.Singleton and gives the caller's delegate a
 * ServerRespondedToJoinPartyRequest. The requested party type is captured from the packet first
 * and echoed in every result. A JoinPartyResponse counts as success only when its s flag is true,
 * and then c, n, mp and mr are passed on. Every other outcome passes false and four nulls, with
 * the error type taken from the refused send or the first MsgHeadStacks entry.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoJoinParty
	{
		private DEL_ServerRespondedToJoinParty delegateCallback;
		private Spring.Comms.PartyType typeRequested;
		
		public DoJoinParty(JoinParty inRequest, DEL_ServerRespondedToJoinParty inDelegate)
		{
			this.typeRequested = (Spring.Comms.PartyType)inRequest.t;
			this.delegateCallback = inDelegate;
			DoRequest(inRequest);
		}
		
		private void DoRequest(JoinParty inRequest)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<JoinPartyResponse, JoinParty>(inRequest, new RequestProcessed(DelegateCallback), true);
			if (!requestResult)
			{
				delegateCallback(new ServerRespondedToJoinPartyRequest(ServerRequestErrorType.NoInternet, false, 
					typeRequested, null, null, null, null));
			}
		}
		
		private void DelegateCallback(object resp)
		{
			JoinPartyResponse responseData = resp as JoinPartyResponse;
			if (responseData != null)
			{
				// A delivered reply with s false is reported as Unassigned_None, the same type
				// used for unrecognised transport errors, so callers cannot tell the two apart by
				// error type alone.
				if (responseData.s)
				{
					delegateCallback(new ServerRespondedToJoinPartyRequest(ServerRequestErrorType.NoError_EverythingIsGreat, true, 
						typeRequested, responseData.c, responseData.n, responseData.mp, responseData.mr));
				}
				else
				{
					delegateCallback(new ServerRespondedToJoinPartyRequest(ServerRequestErrorType.Unassigned_None, false, 
						typeRequested, null, null, null, null));
				}
			}
			else
			{
				ErrorDataPacket responseError = resp as ErrorDataPacket;
				if (responseError == null || responseError.MsgHeadStacks[0] == CommsError.NO_CONNECTION)
				{
					delegateCallback(new ServerRespondedToJoinPartyRequest(ServerRequestErrorType.NoInternet, false, 
						typeRequested, null, null, null, null));
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					delegateCallback(new ServerRespondedToJoinPartyRequest(ServerRequestErrorType.ServerTimeOut, false, 
						typeRequested, null, null, null, null));
				}
				else
				{
					delegateCallback(new ServerRespondedToJoinPartyRequest(ServerRequestErrorType.Unassigned_None, false, 
						typeRequested, null, null, null, null));
				}
			}
		}
	}
}
