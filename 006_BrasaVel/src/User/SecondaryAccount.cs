/*
 * Passes secondary-account answers from the server to the user data through static state shared by
 * every caller. StoreSecondaryAccount records each answer, and UpdateSecondaryAccountRequests,
 * called later with a UserData, hands the stored accounts to it and resets the state.
 */
using System.Collections.Generic;
using BrasaVel.Server;
using Spring.Comms;

namespace BrasaVel.User
{
    class SecondaryAccountInfo
    {
        public string SubAccountUID;
        public string PixUID;
        public SocialType socialtype;
        public SecondaryAccountInfo(string _SubAccountUID, string _PixUID, SocialType _socialtype)
        {
            SubAccountUID = _SubAccountUID;
            PixUID = _PixUID;
            socialtype = _socialtype;
        }
    }
    class SecondaryAccountRequests
    {
        static List<SecondaryAccountInfo> socialapairsreturned;
        /// <summary>
        /// Set by every stored answer, error or not, so the next update returns true and resets
        /// even when no account was added.
        /// </summary>
        static bool ResultRecieved;
        static ServerRequestErrorType error;
        internal static void StoreSecondaryAccount(string OwnerPixUID, SocialType SubAccountSocialType, string SecondaryUID, ServerRequestErrorType _error)
        {
            error = _error;
            if (socialapairsreturned == null)
            {
                socialapairsreturned = new List<SecondaryAccountInfo>();
            }
            ResultRecieved = true;
            if (_error == ServerRequestErrorType.NoError)
            {
                // the requests can process once user has pixuid
                socialapairsreturned.Add(new SecondaryAccountInfo(SecondaryUID, OwnerPixUID, SubAccountSocialType));
            }
        }
        /// <summary>
        /// Walks the list from the end, so the user receives the accounts in reverse order of
        /// arrival. Only the sub-account UID and its type are passed, with empty strings for the
        /// other text arguments; the owner UID is not forwarded.
        /// </summary>
        internal static bool UpdateSecondaryAccountRequests(BrasaVel.User.UserData user)
        {
            if (ResultRecieved == true)
            {
                // add the secondary accounts
                // clear the list of returned requests
                for (int i = socialapairsreturned.Count - 1; i > -1; i--)
                {
                    // added back to the userdata list
                    user.AddSocialType(socialapairsreturned[i].socialtype, "", socialapairsreturned[i].SubAccountUID, "", true);
                }
                socialapairsreturned = new List<SecondaryAccountInfo>();
                ResultRecieved = false;
                return (true);
            }
            return (false);
        }
    }
}
