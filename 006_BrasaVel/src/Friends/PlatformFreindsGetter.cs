/*
 * Collects friend entries as SocialPair values from signed-in platform accounts, either for one
 * chosen account type or for four types when given None. Each per-type call appends to a shared
 * list passed by ref. Only the Facebook case produces real entries, built from each friend's id
 * and name. The Google Play and Game Centre cases add none, and Steam matches no case.
 */
using Spring.Comms;
using System.Collections.Generic;
using System.Linq;

namespace BrasaVel.Friends
{
    public class PlatformFreindsGetter
    {
        /// <summary>
        /// gets friends from a specific social type, or if none,  all possible ones..
        /// </summary>
        /// <param name="JustGetThisSocialType"></param>
        /// <returns></returns>
        public static List<SocialPair> GetFriendsFromAllSignedInAccounts_PlatformCallNotFriendsList_Deprecated(SocialManager_SocialType_Deprecate JustGetThisSocialType = SocialManager_SocialType_Deprecate.None)
        {
            List<SocialPair> socials= new List<SocialPair>();

            if (JustGetThisSocialType == SocialManager_SocialType_Deprecate.None)
            {
                GetFriendsFromThisAccount_Deprecated(SocialManager_SocialType_Deprecate.Facebook, ref socials);
                GetFriendsFromThisAccount_Deprecated(SocialManager_SocialType_Deprecate.IOS_GameCentre, ref socials);
                GetFriendsFromThisAccount_Deprecated(SocialManager_SocialType_Deprecate.Steam, ref socials);
                GetFriendsFromThisAccount_Deprecated(SocialManager_SocialType_Deprecate.GooglePlayServices, ref socials);
            }
            else
            {
                GetFriendsFromThisAccount_Deprecated(JustGetThisSocialType, ref socials);
            }

            return socials;
        }


        public static void GetFriendsFromThisAccount_Deprecated(SocialManager_SocialType_Deprecate socialtype, ref List<SocialPair> socials)
        {
            switch (socialtype)
            {
 
                case SocialManager_SocialType_Deprecate.Facebook:
                  
                    // GetUserFriends is called again for the count and for each field read on
                    // every pass.
                    for (int i = 0; i < SocialManagerMain.facebookmanager.GetUserFriends().Count; i++)
                    {
                        socials.Add(new SocialPair(Spring.Comms.SocialType.Facebook , SocialManagerMain.facebookmanager.GetUserFriends()[i].id, SocialManagerMain.facebookmanager.GetUserFriends()[i].name));
                    }
                    break;
 
                case SocialManager_SocialType_Deprecate.GooglePlayServices:
                    break;
        
                case SocialManager_SocialType_Deprecate.IOS_GameCentre:
                    break;
            }
            // After the switch, every call appends one SocialPair built with the parameterless
            // constructor, whatever the type, so the None path adds four of these.
            socials.Add(new SocialPair());
        }
    }
}
