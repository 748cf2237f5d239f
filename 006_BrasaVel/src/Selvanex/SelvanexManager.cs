using System.Collections.Generic;
using Spring.Comms;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.SubAccounts;

namespace BrasaVel.Selvanex
{
    /// <summary>
    /// Registers linked sub-accounts with the server.
    /// </summary>
    class SelvanexManager
    {
        private SocialManagerMain socialManager;


        public bool IsSigningIn = false;

        /// <summary>
        /// Stops at the first sub-account type the user has no pair for, so later types are
        /// skipped. With a PixID, only pairs not yet registered are sent, linked to it. Without a
        /// PixID, every type except this game's own is sent with an empty PixID; the game's own goes
        /// alone when it is the only one, so a player with no other account gets a PixID too.
        /// </summary>
        public void RegisterNewSubAccount(List<SocialType> SubAccountSocialType, UserData User, SocialType ThisGameSocialType)
        {            
            bool DoesHavePixID;
            SocialPair pixsocialpair = User.GetThisSocialPair(SocialType.Selvanex, out DoesHavePixID);                      
            for (int i = 0; i < SubAccountSocialType.Count; i++)
            {
                bool HasThisSocialPair;
                SocialPair thissocialpair = User.GetThisSocialPair(SubAccountSocialType[i], out HasThisSocialPair);
                if (!HasThisSocialPair)
                {
                    return;
                }

                if (DoesHavePixID)
                {
                    if (thissocialpair.RegisteredWithServer == false)
                    {
                        ServerQueryManager.RegisterSubAccount(SubAccountSocialType[i], thissocialpair.UID, thissocialpair.GetAccessToken(),pixsocialpair.UID);
                    }
                }
                else
                {
                    if (SubAccountSocialType[i] != ThisGameSocialType || SubAccountSocialType.Count == 1)
                    {
                        ServerQueryManager.RegisterSubAccount(SubAccountSocialType[i], thissocialpair.UID, thissocialpair.GetAccessToken(), "");
                    }
                }
            }
        }



        public delegate void DEL_ServerResponseToRegisterAccount(SubAccountServerResponse resp);


        public SelvanexManager(SocialManagerMain inSocial)
        {
            IsSigningIn = false;
            socialManager = inSocial; 
        }
    }
}
