/*
 * Fetches a leaderboard with a request sent from the constructor and answers with a
 * GetLeaderboardRequestResponse. The comms manager refusing the send, a reply of neither expected
 * type, or a no-internet header all give NoInternet. Any other error packet gives Unassigned_None.
 */
using System;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    class DoGetLeaderboard
    {
        DEL_ServerRespondedToGetLeaderboard delegateCallback;

        public DoGetLeaderboard(DEL_ServerRespondedToGetLeaderboard inDelegate, GetLeaderboard inData)
        {
            this.delegateCallback = inDelegate;

            DoRequest(inData);
        }

        void DoRequest(GetLeaderboard inData)
        {
            // When this returns false the delegate is invoked synchronously, before the
            // constructor returns.
            bool success = SpringCommManager.Singleton.DoRequest<GetLeaderboardResponse, GetLeaderboard>(inData, CallToDelegate, true);

            if (!success)
            {
                Leaderboard.GetLeaderboardRequestResponse resp = new BrasaVel.ServerQuery.Leaderboard.GetLeaderboardRequestResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(resp);
            }
        }

        void CallToDelegate(Object resp)
        {
            GetLeaderboardResponse typedResp = resp as GetLeaderboardResponse;

            Leaderboard.GetLeaderboardRequestResponse toBeResponse = new BrasaVel.ServerQuery.Leaderboard.GetLeaderboardRequestResponse();

            if (typedResp == null)
            {
                ErrorDataPacket error = resp as ErrorDataPacket;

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
                // entries is filled only here, straight from the reply's e field; on every error
                // path it is left unset.
                toBeResponse.entries = typedResp.e;
            }


            delegateCallback(toBeResponse);
        }
    }
}
