/*
 * Fetches a list of parties for browsing and hands it to a
 * DEL_ServerRespondedToGetListOfClanForBrowsing delegate, wrapped in a
 * ServerRespondedToGetListOfPartyRequest. Unlike the other party requests, it keeps no party type,
 * so the constructor only stores the delegate before DoRequest submits the packet through
 * SpringCommManager. A typed response passes its c, n, l and m values through unchanged, and every
 * failure passes four nulls together with an error type.
 */
using System;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoGetListOfPartiesForBrowsing
	{
		DEL_ServerRespondedToGetListOfClanForBrowsing delegateCallback;

		public DoGetListOfPartiesForBrowsing (GetListOfParties inDataRequest, DEL_ServerRespondedToGetListOfClanForBrowsing inDelegate)
		{
			this.delegateCallback = inDelegate;

			DoRequest (inDataRequest);
		}

		void DoRequest(GetListOfParties inDataRequest)
		{
			// A false return means the request was not accepted, so the delegate is told
			// NoInternet without waiting for DelegateCallback.
			if(false == SpringCommManager.Singleton.DoRequest<GetListOfPartiesResponse, GetListOfParties> (inDataRequest, DelegateCallback)) {
				delegateCallback (new ServerRespondedToGetListOfPartyRequest (ServerRequestErrorType.NoInternet, null, null, null, null));
			}
		}

		void DelegateCallback(Object response)
		{
			GetListOfPartiesResponse serverResponse = response as GetListOfPartiesResponse;
			if (null != serverResponse) {
				// The four values are not checked here, so any null inside the response reaches
				// the delegate next to NoError_EverythingIsGreat.
				ServerRespondedToGetListOfPartyRequest request = new ServerRespondedToGetListOfPartyRequest (ServerRequestErrorType.NoError_EverythingIsGreat, serverResponse.c, serverResponse.n, serverResponse.l, serverResponse.m);
				delegateCallback (request);
			} else {
				ErrorDataPacket error = response as ErrorDataPacket;
				// The no-connection case is matched on the literal text "NOT CONNECTED TO
				// INTERNET"; a head that differs from that text only goes on to the TIMEOUT check.
				if (error == null || error.MsgHeadStacks [0] == "NOT CONNECTED TO INTERNET") {
					delegateCallback (new ServerRespondedToGetListOfPartyRequest (ServerRequestErrorType.NoInternet, null, null, null, null));
				}else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					delegateCallback (new ServerRespondedToGetListOfPartyRequest (ServerRequestErrorType.ServerTimeOut, null, null, null, null));
				} else {
					delegateCallback (new ServerRespondedToGetListOfPartyRequest (ServerRequestErrorType.Unassigned_None, null, null, null, null));
				}
			}
		}
	}
}
