/*
 * Sends a display-name update from the constructor and reports the outcome as a
 * ServerRequestResponse that carries only an error code. A typed reply with s true gives
 * NoError_EverythingIsGreat, and one with s false gives Unassigned_None. A refused send, a reply
 * of neither expected type or a no-internet header give NoInternet, and other error packets give
 * Unassigned_None.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    class DoUpdateNameRequest
    {

        /// <summary>
        /// Set before DoRequest runs because a refused send calls it before the constructor
        /// returns.
        /// </summary>
        DEL_ServerResponseToUpdateName delegateCallback;

        public DoUpdateNameRequest(DEL_ServerResponseToUpdateName inCallback, UpdateName  inDataPacket)
        {
            this.delegateCallback = inCallback;

            DoRequest(inDataPacket);
        }

        void DoRequest(UpdateName  inDataPacket)
        {
            bool success = SpringCommManager.Singleton.DoRequest<UpdateNameResponse, UpdateName>(inDataPacket as BaseSerializableData, CallToDelegate, true);

            if (!success)
            {
                ServerRequestResponse resp = new ServerRequestResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(resp);
            }
        }

        void CallToDelegate(Object inResponse)
        {
            UpdateNameResponse dataPacket = inResponse as UpdateNameResponse;
            if (dataPacket == null)
            {
                var resps = new ServerRequestResponse();
               
                ErrorDataPacket error = inResponse as ErrorDataPacket;

                // Only the first header entry is checked, against a literal message rather than a
                // CommsError constant.
                if (error == null || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
                {
                    resps.error = ServerRequestErrorType.NoInternet;
                }
                else
                {
                    resps.error = ServerRequestErrorType.Unassigned_None;
                }

                delegateCallback(resps);
            }
            else
            {
                var resps = new ServerRequestResponse();

                if (dataPacket.s == true)
                {
                    resps.error = ServerRequestErrorType.NoError_EverythingIsGreat;

                }
                else
                {
                    resps.error = ServerRequestErrorType.Unassigned_None;
                }

                delegateCallback(resps);
            }
        }
    }
}
