/*
 * Carries one sub-account registration reply: the Selvanex and game UIDs and tokens returned, the
 * social type and UID that were requested, and the error result.
 */
using System.Collections.Generic;
using Spring.Comms;
using Spring.DataBinding;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.SubAccounts
{
    class SubAccountServerResponse
    {
        public string SelvanexUIDReturnedFromServer;
        public string SelvanexAccessTokenFromServer;

        public string GameUIDReturnedFromServer;
        public string GameIDAccessTokenFromServer;

        public SocialType SocialTyoeRequested;
        public ServerRequestErrorType error;

        public string OriginalSocialTypeUID; // just to check the server didn't send us the wrong uid mismatch

        public List<SocialPair> OtherSocialPairsReturnedFromServer;



    }
}
