/*
 * Looks up a party by id and reports the result to a DEL_ServerRespondedToFindPartyById delegate
 * as a ServerRespondedToSearchPartyByIDRequest. The constructor records the party type from the
 * packet's t field, then DoRequest submits the packet through SpringCommManager with
 * DelegateCallback as the reply handler. A typed response is split on its f value: when it is
 * true, its c, n, i and e values are passed through, and otherwise the result is Unassigned_None.
 * Every failure result uses null, null, -1 and false in those slots, so a not-found reply and an
 * unclassified error look identical to the caller.
 */
using System;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoFindPartyById
	{
		DEL_ServerRespondedToFindPartyById delegateCallback;
		PartyType typeRequested;

		public DoFindPartyById (FindPartyById inDataRequest, DEL_ServerRespondedToFindPartyById inDelegate)
		{
			// The type is captured before DoRequest so the immediate NoInternet path can already
			// report it.
			this.typeRequested = (PartyType)inDataRequest.t;
			this.delegateCallback = inDelegate;

			DoRequest (inDataRequest);
		}

		void DoRequest(FindPartyById inDataRequest)
		{
			if(false == SpringCommManager.Singleton.DoRequest<FindPartyByIdResponse, FindPartyById> (inDataRequest, DelegateCallback)) {
				// Failure results always put -1 where a successful reply would carry the i value.
				delegateCallback(new ServerRespondedToSearchPartyByIDRequest (ServerRequestErrorType.NoInternet, typeRequested, 
				                                                              null, null, -1, false));

			}
		}

		void DelegateCallback(Object response)
		{
			FindPartyByIdResponse resp = response as FindPartyByIdResponse;

			if (null != resp) {
				if (resp.f) {
										delegateCallback(new ServerRespondedToSearchPartyByIDRequest (ServerRequestErrorType.NoError_EverythingIsGreat, typeRequested,
				                                                              resp.c, resp.n, (int)resp.i, resp.e));
				} else {
					delegateCallback(new ServerRespondedToSearchPartyByIDRequest (ServerRequestErrorType.Unassigned_None, typeRequested, 
					                                                              null, null, -1, false));
				}
			} else {
				ErrorDataPacket error = response as ErrorDataPacket;
				// A reply that is neither FindPartyByIdResponse nor ErrorDataPacket is treated as
				// no connection, the same as a NO_CONNECTION head.
				if (error == null || error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.NO_CONNECTION ) {
					delegateCallback (new ServerRespondedToSearchPartyByIDRequest (ServerRequestErrorType.NoInternet, typeRequested, 
					                                                              null, null, -1, false));
				} else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					delegateCallback (new ServerRespondedToSearchPartyByIDRequest (ServerRequestErrorType.ServerTimeOut, typeRequested, 
					                                                              null, null, -1, false));
				} else {
					// Any other first head, for example one that is neither NO_CONNECTION nor
					// TIMEOUT, is reported as Unassigned_None.
					delegateCallback (new ServerRespondedToSearchPartyByIDRequest (ServerRequestErrorType.Unassigned_None, typeRequested, 
					                                                              null, null, -1, false));
				}
			}
		}
	}
}
