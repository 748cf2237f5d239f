/*
 * Asks the server to create a party, sending the request from the constructor and turning the
 * reply into a ServerRespondedToCreatePartyRequest for the caller's delegate. The party type comes
 * from the request's t field and is cached before DoRequest runs, because every response carries
 * it, including the immediate NoInternet one. Only a typed reply with s true produces the fuller
 * response that also carries the reply's c and n values. Every other outcome passes just the error
 * code and the type.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;
using BrasaVel.ServerQuery.Party;

namespace BrasaVel.ServerQuery
{
    class DoCreateParty
    {
      
        DEL_ServerRespondedToCreateParty delegateCallback;
        /// <summary>
        /// Set in the constructor ahead of the request, so an immediate failure callback already
        /// sees it.
        /// </summary>
        PartyType type;
        public DoCreateParty(CreateParty inDataRequest, DEL_ServerRespondedToCreateParty inDelegate)
        {
            type = (PartyType)inDataRequest.t;
            this.delegateCallback = inDelegate;

            DoRequest(inDataRequest);
        }

        void DoRequest(CreateParty inDataRequest)
        {
            bool success = SpringCommManager.Singleton.DoRequest<CreatePartyResponse, CreateParty>(inDataRequest as BaseSerializableData, DelegateCallback, true);

            if (!success)
            {
                ServerRespondedToCreatePartyRequest respToCaller = new ServerRespondedToCreatePartyRequest(ServerRequestErrorType.NoInternet, type);

                delegateCallback(respToCaller);
            }
        }

        void DelegateCallback(Object response)
        {
            CreatePartyResponse resp = response as CreatePartyResponse;

            if (resp == null)
            {
                ErrorDataPacket error = response as ErrorDataPacket;

                // A missing error packet or a no-connection header gives NoInternet, a timeout
                // header gives ServerTimeOut, and any other header gives Unassigned_None.
                if (error == null || error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION)
                {

                    var respToCaller = new ServerRespondedToCreatePartyRequest(ServerRequestErrorType.NoInternet, type);
                    delegateCallback(respToCaller);

                    return;
                }
                else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT)
                {

                    var respToCaller = new ServerRespondedToCreatePartyRequest(ServerRequestErrorType.ServerTimeOut, type);
                    delegateCallback(respToCaller);

                    return;
                }
                else
                {

                    var respToCaller = new ServerRespondedToCreatePartyRequest(ServerRequestErrorType.Unassigned_None, type);
                    delegateCallback(respToCaller);

                }
            }
            else
            {
                if(resp.s)
                {

                    var respToCaller = new ServerRespondedToCreatePartyRequest(ServerRequestErrorType.NoError_EverythingIsGreat, type, resp.c, resp.n);
                    delegateCallback(respToCaller);
                }
                else
                {

                    // The server answered but reported failure. This is passed on like an unknown
                    // error, without the c and n values.
                    var respToCaller = new ServerRespondedToCreatePartyRequest(ServerRequestErrorType.Unassigned_None, type);
                    delegateCallback(respToCaller);
                }
            }

        }
    }
}
