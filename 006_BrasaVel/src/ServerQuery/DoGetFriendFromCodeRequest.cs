/*
 * Looks up a friend by friend code, issuing the request from the constructor and answering with a
 * ServerRequestResponse. The code that was sent, the packet's f field, is remembered because the
 * reply carries only the friend's id p and display name d, and the caller gets all three back
 * together. Error packets are told apart by their first header entry: a no-internet message, a
 * friend-code-not-found message, or anything else.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    class DoGetFriendFromCodeRequest
    {
        DEL_ServerResponseToGetFriendCode delegateCallback;

        /// <summary>
        /// Copied before the request goes out so CallToDelegate can return it as friendCode on
        /// success.
        /// </summary>
        string lastFriendCodeSent;
        public DoGetFriendFromCodeRequest(DEL_ServerResponseToGetFriendCode inDelegateCallback, GetFriendFromCode  inDataPacket)
        {
            this.delegateCallback = inDelegateCallback;
            this.lastFriendCodeSent = inDataPacket.f;

            DoRequest(inDataPacket);
        }

        void DoRequest(GetFriendFromCode  inDataPacket)
        {

            bool success = SpringCommManager.Singleton.DoRequest<FriendFromCodeResponse, GetFriendFromCode>(inDataPacket as BaseSerializableData, CallToDelegate, true);

            if (!success)
            {
                ServerRequestResponse resp = new ServerRequestResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(resp);
            } 
        }

        void CallToDelegate(Object resp)
        {
            FriendFromCodeResponse typedResp = resp as FriendFromCodeResponse;

            ServerRequestResponse toBeResponse= new ServerRequestResponse();

            if (typedResp == null)
            {
                ErrorDataPacket error = resp as ErrorDataPacket;

                if(error == null || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
                {
                    toBeResponse.error = ServerRequestErrorType.NoInternet;
                }
                else if(error.MsgHeadStacks[0] == "FRIEND CODE NOT FOUND")
                {
                    toBeResponse.error = ServerRequestErrorType.FriendCode_NotFound;
                }
                else
                {
                    toBeResponse.error = ServerRequestErrorType.Unassigned_None;
                }
            }
            else
            {

                // The id is run through SocialTypes.StripPrepend before it reaches the caller, the
                // same handling the friend list gives its ids.
                toBeResponse.pixId = SocialTypes.StripPrepend(typedResp.p);
                toBeResponse.displayName = typedResp.d;
                toBeResponse.friendCode = this.lastFriendCodeSent;

                toBeResponse.error = ServerRequestErrorType.NoError_EverythingIsGreat;
            }

            delegateCallback(toBeResponse);
        }


    }
}
