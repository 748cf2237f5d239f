/*
 * Sends a GetListOfParties packet through SpringCommManager.Singleton and passes the caller's
 * delegate a ServerRespondedToGetListOfPartyRequest. No request fields are kept, so results carry
 * only what the server returned. On success that is the response's c, n, l and m fields; on any
 * failure it is four nulls. The failure type comes from DoRequest when the send is refused, and
 * otherwise from the first MsgHeadStacks entry of an ErrorDataPacket.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoGetListOfPartiesForBrowsing
	{
		private DEL_ServerRespondedToGetListOfClanForBrowsing delegateCallback;
		
		/// <summary>
		/// The delegate is stored before DoRequest because a refused send invokes it immediately,
		/// inside this constructor.
		/// </summary>
		public DoGetListOfPartiesForBrowsing(GetListOfParties inDataRequest, DEL_ServerRespondedToGetListOfClanForBrowsing inDelegate)
		{
			this.delegateCallback = inDelegate;
			DoRequest(inDataRequest);
		}
		
		private void DoRequest(GetListOfParties inDataRequest)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<GetListOfPartiesResponse, GetListOfParties>(inDataRequest, new RequestProcessed(DelegateCallback), true);
			if (!requestResult)
			{
				delegateCallback(new ServerRespondedToGetListOfPartyRequest(ServerRequestErrorType.NoInternet, null, null, null, null));
			}
		}
		
		private void DelegateCallback(object response)
		{
			GetListOfPartiesResponse dataResponse = response as GetListOfPartiesResponse;
			if (dataResponse != null)
			{
				ServerRespondedToGetListOfPartyRequest successResponse = new ServerRespondedToGetListOfPartyRequest(ServerRequestErrorType.NoError_EverythingIsGreat, 
					dataResponse.c, dataResponse.n, dataResponse.l, dataResponse.m);
				
				delegateCallback(successResponse);
				
			}
			else
			{
				ErrorDataPacket responseError = response as ErrorDataPacket;
				// Null here means the reply was neither response type; that case and the literal
				// no-connection string both map to NoInternet.
				if (responseError == null || responseError.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
				{
					delegateCallback(new ServerRespondedToGetListOfPartyRequest(ServerRequestErrorType.NoInternet, 
						null, null, null, null));
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					delegateCallback(new ServerRespondedToGetListOfPartyRequest(ServerRequestErrorType.ServerTimeOut, 
						null, null, null, null));
				}
				else
				{
					delegateCallback(new ServerRespondedToGetListOfPartyRequest(ServerRequestErrorType.Unassigned_None, 
						null, null, null, null));
				}
			}
		}
	}
}
