/*
 * Sends an add-or-update leaderboard request as soon as the object is built, and boils whatever
 * comes back down to one error code for the caller's delegate. The constructor stores the delegate
 * before calling DoRequest because DoRequest can call it straight away. CallToDelegate is handed
 * to the comms manager as the reply handler.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;
using BrasaVel.ServerQuery.Leaderboard;

namespace BrasaVel.ServerQuery
{
    class DoAddOrUpdateLeaderboard
    {
        DEL_ServerRespondedToAddOrUpdateLeaderboard delegateCallback;

        public DoAddOrUpdateLeaderboard(DEL_ServerRespondedToAddOrUpdateLeaderboard inDel, AddOrUpdateLeaderboard inData)
        {
            this.delegateCallback = inDel;

            DoRequest(inData);
        }

        void DoRequest(AddOrUpdateLeaderboard inData)
        {
            // A false return means the request was not accepted, so the caller hears NoInternet at
            // once, before the constructor returns.
            bool success = SpringCommManager.Singleton.DoRequest<AddOrUpdateLeaderboardResponse, AddOrUpdateLeaderboard>(inData as BaseSerializableData, CallToDelegate, true);

            if (!success)
            {
                AddOrUpdateLeaderboardRequestResponse resp = new AddOrUpdateLeaderboardRequestResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(resp);
            } 
        }

        void CallToDelegate(Object resp)
        {
            AddOrUpdateLeaderboardResponse typedResp = resp as AddOrUpdateLeaderboardResponse;

            AddOrUpdateLeaderboardRequestResponse toBeResponse = new AddOrUpdateLeaderboardRequestResponse();

            if (typedResp == null)
            {
                ErrorDataPacket error = resp as ErrorDataPacket;

                // A reply that is neither the typed response nor an ErrorDataPacket also counts as
                // NoInternet. Only the first header entry of an error packet is checked, against a
                // literal message.
                if(error == null || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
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
                // The reply's s flag is the only field read; false maps to Unassigned_None.
                if(typedResp.s)
                {
                    toBeResponse.error = ServerRequestErrorType.NoError_EverythingIsGreat;
                }
                else
                {
                    toBeResponse.error = ServerRequestErrorType.Unassigned_None; 
                } 
            }

            delegateCallback(toBeResponse); 
        }
    }
}
