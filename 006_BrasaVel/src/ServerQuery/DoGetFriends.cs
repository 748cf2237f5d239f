/*
 * Fetches the friend list by sending the request from the constructor and relaying the outcome to
 * the stored delegate. Every call to the delegate passes PartyType.Friends. Every failure path
 * passes null for both the id list and the name list, so a caller must check the error code before
 * touching either list.
 */
using System;
using System.Collections.Generic;

using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    /// <summary>
    /// Fetches the friend list. The callback takes ids, names, the friends list's party type, and
    /// the error type.
    /// </summary>
    class DoGetFriends
    {
        Del_GotPartyListFromServer delegateCallback;

        public DoGetFriends(Del_GotPartyListFromServer inCallback, GetFriends inRequest)
        {
            this.delegateCallback = inCallback;

            DoRequest(inRequest);
        }
        void DoRequest(GetFriends inRequest)
        {
            bool success = SpringCommManager.Singleton.DoRequest<GetFriendsResponse, GetFriends>(inRequest, CallToDelegate, true);

            if (!success)
            {
                //internet unavailable
                delegateCallback(null, null, PartyType.Friends, ServerRequestErrorType.NoInternet);
            }
        }
        void CallToDelegate(Object inResponse)
        {
            GetFriendsResponse dataPacket = inResponse as GetFriendsResponse;
            if (dataPacket == null)
            {
                ErrorDataPacket error = inResponse as ErrorDataPacket;

                // No error packet or a no-connection header maps to NoInternet, a timeout header
                // to ServerTimeOut and any other header to Unassigned_None. Each branch returns,
                // so the code below never runs with a null packet.
                if (error == null || error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION)
                {
                    delegateCallback(null, null, PartyType.Friends, ServerRequestErrorType.NoInternet);

                    return;
                }
                else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT)
                {
                    delegateCallback(null, null, PartyType.Friends, ServerRequestErrorType.ServerTimeOut);

                    return;
                }
                else
                {
                    delegateCallback(null, null, PartyType.Friends, ServerRequestErrorType.Unassigned_None);

                    return;
                }
            }

            // Ids are copied one at a time through StripPrepend into a new list in the reply's
            // order. Each one keeps the index it had in i, alongside the names list n, which is
            // passed on untouched.
            List<string> outIDs = new List<string>();
            for (int i = 0; i < dataPacket.i.Count; i++)
            {
                outIDs.Add(SocialTypes.StripPrepend(dataPacket.i[i]));
            }

            delegateCallback(outIDs, dataPacket.n, PartyType.Friends, ServerRequestErrorType.NoError_EverythingIsGreat);
        }

    }
}
