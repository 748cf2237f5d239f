/*
 * Applies queued sub-account registration replies to the user's social pairs. AddResult wraps each
 * server reply and appends it to a shared static list. UpdateSubAccountRegistration walks that
 * list in order and skips replies whose error is not Success. For each successful reply it records
 * the registration and reconciles the game UID, then it empties the list. It returns true when any
 * reply was queued and false otherwise.
 */
using System.Collections.Generic;
using BrasaVel.Server;
using Spring.DataBinding;
using Spring.Comms;

namespace BrasaVel.ServerQuery.SubAccounts
{
    class SubAccountRegistration
    {
        public static List<SubAccountResponse> subaccountsretrievedfromserver = new List<SubAccountResponse>();

        public static bool UpdateSubAccountRegistration(UserData user)
        {
            if (subaccountsretrievedfromserver.Count > 0)
            {
                for (int i = 0; i < subaccountsretrievedfromserver.Count; i++)
                {
                    if (subaccountsretrievedfromserver[i].serverresposnse.error == ServerRequestErrorType.Success)
                    {

                        bool foundaccount;
                        // Passes the requested social type, the UID originally sent, and the
                        // Selvanex UID and access token from the server. The save flag and the
                        // pending-registration flag go by reference so the container can change
                        // them, and foundaccount reports whether a matching account was found.
                        user.socialpaircontainer.JustRegsisteredThisSubAccountOnServer(
                              subaccountsretrievedfromserver[i].serverresposnse.SocialTyoeRequested
                            , subaccountsretrievedfromserver[i].serverresposnse.OriginalSocialTypeUID
                            , subaccountsretrievedfromserver[i].serverresposnse.SelvanexUIDReturnedFromServer
                            , subaccountsretrievedfromserver[i].serverresposnse.SelvanexAccessTokenFromServer
                            , ref user.ThisUserWantsToSave
                            , ref user.HasSubAccountToRegisterOnServer
                            , out foundaccount
                            , user
                            );


                        // Logic to handle if the server assigns a new gameUID to the user
                        bool foundgamepair;
                        var gamepair = user.socialpaircontainer.GetThisSocialPair(SocialManagerMain.ThisGameSocial, out foundgamepair);
                        // The game pair changes only when the server returned a non-empty game UID
                        // that differs from the stored one. Example: stored UID old1 and reply
                        // new1, so old1 is queued for deletion on the server and the pair becomes
                        // new1 with the new token. A reply of old1 or an empty string leaves the
                        // pair as it was.
                        if (!string.IsNullOrEmpty(subaccountsretrievedfromserver[i].serverresposnse.GameUIDReturnedFromServer))
                        {
                            if (gamepair.UID != subaccountsretrievedfromserver[i].serverresposnse.GameUIDReturnedFromServer)
                            {
                                // flag old gameuid for deletion on server
                                user.AddSubAccountForDeletionFromServer(SocialManagerMain.ThisGameSocial, gamepair.UID);

                                // Change to new GameUID & AccessToken and register it
                                gamepair.UID = subaccountsretrievedfromserver[i].serverresposnse.GameUIDReturnedFromServer;
                                gamepair.SetAccessTokenForTheFirstTime(subaccountsretrievedfromserver[i].serverresposnse.GameIDAccessTokenFromServer);
                                gamepair.RegisteredWithServer = true;
                                user.ThisUserWantsToSave = true;
                            }
                        }

                        if (foundaccount)
                        {
                            bool foundpixonapair;
                            SocialPair pixonapair = user.socialpaircontainer.GetThisSocialPair(SocialType.SELVANEX, out foundpixonapair);
                        }
                        
                    }
                }


                // Replies skipped for errors are dropped here too, so they are not retried from
                // this list.
                subaccountsretrievedfromserver = new List<SubAccountResponse>();
                return true;
                
            }
            else
            {
                return false;
            }
        }

        public static void AddResult(SubAccountServerResponse resp)
        {
            SubAccountResponse newresult = new SubAccountResponse(resp);
            subaccountsretrievedfromserver.Add(newresult);
        }
    }
}
