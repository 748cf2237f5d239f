/*
 * Asks the server to rename a party, starting the request from the constructor, and reports back
 * through a ServerRespondedToChangePartyNameRequest. The request is kept in a field because the
 * reply handler echoes its party type t (cast to PartyType) and its name n to the caller.
 * Transport failures become NoInternet, ServerTimeOut or Unassigned_None, each with a false
 * result.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;
using BrasaVel.ServerQuery.Party;

namespace BrasaVel.ServerQuery
{
    class DoChangePartyName
    {
        /// <summary>
        /// Read by DelegateCallback on every path, so the echoed type and name do not depend on the
        /// reply.
        /// </summary>
        ChangePartyName request;

        DEL_ServerRespondedToChangePartyName callback;

        public DoChangePartyName(ChangePartyName inRequest, DEL_ServerRespondedToChangePartyName inCallback)
        {
            this.request = inRequest;
            this.callback = inCallback;

            DoRequest(inRequest);

        }

        void DoRequest(ChangePartyName inRequest)
        {
            bool success = SpringCommManager.Singleton.DoRequest<ChangePartyNameResponse, ChangePartyName>(inRequest, DelegateCallback, true);

            if (!success)
            {
                // The immediate failure reads type and name from the argument; the constructor
                // stores that same object in the field.
                callback(new BrasaVel.ServerQuery.Party.ServerRespondedToChangePartyNameRequest(ServerRequestErrorType.NoInternet, (PartyType)inRequest.t, false, inRequest.n));
            }

        }

        void DelegateCallback(Object resp)
        {
            ChangePartyNameResponse typedResp = resp as ChangePartyNameResponse;

            // In this branch the error is always NoError_EverythingIsGreat. Whether the rename
            // took effect is carried separately by the reply's s flag.
            if (typedResp != null)
            {
                var respToCaller = new BrasaVel.ServerQuery.Party.ServerRespondedToChangePartyNameRequest(ServerRequestErrorType.NoError_EverythingIsGreat, (PartyType)request.t, typedResp.s, request.n);
                callback(respToCaller);
            }
            else
            {
                ErrorDataPacket error = resp as ErrorDataPacket;

                // A null error packet, meaning the reply was of neither expected type, is treated
                // like a lost connection.
                if (error == null || error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION)
                {

                    var respToCaller = new ServerRespondedToChangePartyNameRequest(ServerRequestErrorType.NoInternet, (PartyType)request.t, false, request.n);
                    callback(respToCaller);

                    return;
                }
                else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT)
                {

                    var respToCaller = new ServerRespondedToChangePartyNameRequest(ServerRequestErrorType.ServerTimeOut, (PartyType)request.t, false, request.n);
                    callback(respToCaller);


                    return;
                }
                else
                {

                    var respToCaller = new ServerRespondedToChangePartyNameRequest(ServerRequestErrorType.Unassigned_None, (PartyType)request.t, false, request.n);
                    callback(respToCaller);

                }
            }
        }
    }
}
