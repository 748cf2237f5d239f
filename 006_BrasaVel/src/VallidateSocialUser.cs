/*
 * Checks a user's social accounts and reports whether anything changed and needs saving. It first
 * makes sure the given game type has a UID. It then marks the platform's best social type and the
 * Desktop type as unregistered when no PIX UID exists.
 */
using Spring.Comms;
using BrasaVel.Utils;
using System;

namespace BrasaVel
{
    public class VallidateSocialUser
    {

        public static bool VallidateAccountsForSpringUser(UserData User, SocialType ThisGame)
        {
            bool needToSave = false;
            bool ThisExists;

            SocialPair PixPair = User.GetThisSocialPair(ThisGame, out ThisExists);
            // A null or empty UID counts as missing; the new UID is a fresh GUID with an empty
            // display name and token.
            if (ThisExists == false || PixPair.UID == null || PixPair.UID.Length == 0)
            {
                User.AddSocialType(ThisGame, "", Guid.NewGuid().ToString(), "", false);
                needToSave = true;
            }

            // PixPair is reused here for a different social type. A platform account with no PIX
            // UID must be registered with the server again.
            PixPair = User.GetThisSocialPair(SocialManagerMain.GetBestSocialTypeForThisPlatform(), out ThisExists);
            if (ThisExists == true)
            {
                SocialPair onlyFreindingPair = User.GetThisSocialPair(SocialType.PIX, out ThisExists);   

                if (ThisExists == false || onlyFreindingPair.UID == null || onlyFreindingPair.UID.Length == 0)
                {
                    PixPair.RegisteredWithServer = false;
                    needToSave = true;
                }
            }


            // Same check for Desktop, so one call can reset both accounts.
            PixPair = User.GetThisSocialPair(SocialType.Desktop, out ThisExists);
            if (ThisExists == true)
            {
                SocialPair onlyFreindingPair = User.GetThisSocialPair(SocialType.PIX, out ThisExists);   
                if (ThisExists == false || onlyFreindingPair.UID == null || onlyFreindingPair.UID.Length == 0)
                {
                    PixPair.RegisteredWithServer = false;
                    needToSave = true;
                }
            }

            // Each change above leaves an account for UpdateSocialManager to register.
            if (needToSave)
            {
                User.HasSubAccountToRegisterOnServer = true;
            }

            return needToSave;
        }
    }
}
