/*
 * Sends a FindPartyById packet through SpringCommManager.Singleton and hands the caller's delegate
 * a ServerRespondedToSearchPartyByIDRequest. The requested party type is captured from the packet
 * first, so every reply carries it, whether it succeeds or fails. On success the response fields
 * c, n, i, e and f are passed through unchanged. Every failure passes null, null, -1, false,
 * false, with an error type chosen from the first MsgHeadStacks entry.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoFindPartyById
	{
		DEL_ServerRespondedToFindPartyById delegateCallback;
		Spring.Comms.PartyType typeRequested;
		public DoFindPartyById(FindPartyById inDataRequest, DEL_ServerRespondedToFindPartyById inDelegate)
		{
			// Cast from the raw t field before DoRequest, because the refused-send path in
			// DoRequest already reads it.
			this.typeRequested = (Spring.Comms.PartyType)inDataRequest.t;
			this.delegateCallback = inDelegate;
			DoRequest(inDataRequest);
		}
		
		private void DoRequest(FindPartyById inDataRequest)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<FindPartyByIdResponse, FindPartyById>(inDataRequest, new RequestProcessed(DelegateCallback), true);
			if (!requestResult)
			{
				// The -1 in the fifth argument is the placeholder that every failure result puts
				// in the slot where success passes the response's i field.
				delegateCallback(new ServerRespondedToSearchPartyByIDRequest(ServerRequestErrorType.NoInternet, typeRequested, null, null, -1, false, false));
			}
		}
		
		private void DelegateCallback(object response)
		{
			FindPartyByIdResponse dataResponse = response as FindPartyByIdResponse;
			if (dataResponse != null)
			{
				delegateCallback(new ServerRespondedToSearchPartyByIDRequest(ServerRequestErrorType.NoError_EverythingIsGreat, 
					typeRequested, dataResponse.c, dataResponse.n, dataResponse.i, dataResponse.e, dataResponse.f));
			}
			else
			{
				ErrorDataPacket responseError = response as ErrorDataPacket;
				// Anything that is neither response type counts as no connection, as does a
				// NO_CONNECTION first entry.
				if (responseError == null || responseError.MsgHeadStacks[0] == CommsError.NO_CONNECTION)
				{
					delegateCallback(new ServerRespondedToSearchPartyByIDRequest(ServerRequestErrorType.NoInternet, 
						typeRequested, null, null, -1, false, false));
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					delegateCallback(new ServerRespondedToSearchPartyByIDRequest(ServerRequestErrorType.ServerTimeOut, 
						typeRequested, null, null, -1, false, false));
				}
				else
				{
					delegateCallback(new ServerRespondedToSearchPartyByIDRequest(ServerRequestErrorType.Unassigned_None, 
						typeRequested, null, null, -1, false, false));
				}
			}
		}
	}
}
