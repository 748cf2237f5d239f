/*
 * Asks the server for the player's own friend code from the constructor and reports it in a
 * ServerRequestResponse. Only a typed reply fills friendCode, from its f field, together with
 * NoError_EverythingIsGreat. A refused send, a missing error packet or a no-internet header give
 * NoInternet, and other error packets give Unassigned_None.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    class DoGetOwnFriendCodeRequest
    {
        DEL_ServerResponseToGetOwnFCode delegateCallback;

        public DoGetOwnFriendCodeRequest(DEL_ServerResponseToGetOwnFCode inDelegate, GetOwnFriendCode  inDataPacket)
        {
            this.delegateCallback = inDelegate;
            DoRequest(inDataPacket);        
        }

        void DoRequest(GetOwnFriendCode  inDataPacket)
        {
            // A false return answers the caller synchronously, before the constructor returns,
            // with friendCode left unset.
            bool success = SpringCommManager.Singleton.DoRequest<GetOwnFriendCodeResponse, GetOwnFriendCode>(inDataPacket as BaseSerializableData, CallToDelegate, true);

            if (!success)
            {
                ServerRequestResponse resp = new ServerRequestResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(resp);
            } 
        }

        void CallToDelegate(Object resp)
        {
            GetOwnFriendCodeResponse typedResp = resp as GetOwnFriendCodeResponse;

            ServerRequestResponse toBeResponse = new ServerRequestResponse();

            if (typedResp == null)
            {
                ErrorDataPacket error = resp as ErrorDataPacket;

                // Only the first header entry is compared, and against a literal message rather
                // than the CommsError constants.
                if (error == null || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
                {
                    toBeResponse.error = ServerRequestErrorType.NoInternet;
                }
                else
                {
                    toBeResponse.error = ServerRequestErrorType.Unassigned_None;
                }
            }
            else
            {
                toBeResponse.error = ServerRequestErrorType.NoError_EverythingIsGreat;
                toBeResponse.friendCode = typedResp.f;
            } 

            delegateCallback(toBeResponse);
        }
    }
}
