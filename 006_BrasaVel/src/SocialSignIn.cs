/*
 * Polls the pending sign-in attempts for Facebook, iOS Game Center and Google Play Services and
 * records the result on the user once an attempt finishes. Callers set one of the public flags to
 * mark an attempt as in progress, then call UpatdeSocialSignIn repeatedly. Each call checks every
 * flagged service and clears the flag when that attempt succeeds or ends. On success it adds the
 * account to UserData and reports the type through the out list. Attempts that are still pending
 * keep their flag set, so a later call checks them again.
 */
using GalvoVio;
using Spring.Comms;
using BrasaVel.PlayServices;
using System.Collections.Generic;

namespace BrasaVel
{
	/// <summary>
	///This perfroms the social signin logic. The primary method is UpatdeSocialSignIn which handels the signin process for all the socialtypes.
	/// </summary>
	public class SocialSignIn
	{
		/// <summary>
		/// Each flag marks an in-progress sign-in for one service and is cleared by
		/// UpatdeSocialSignIn when that attempt reaches a result.
		/// </summary>
		public bool SigningInTofacebook_TempVariable;
		public bool SigningInToGameCenter_TempVariable;
		public bool SigningInToGooglePlayCenter_TempVariable;
		
		public SocialSignIn()
		{
			SigningInToGameCenter_TempVariable = false;
			SigningInTofacebook_TempVariable = false;
			SigningInToGooglePlayCenter_TempVariable = false;
		}

		/// <summary>
		/// This handels the signin process for all the socialtypes. It will see if it has signed on successfully. 
		/// if so then the new social type  is added to the User. 
		/// </summary>
		/// <param name="User"></param>
		public void UpatdeSocialSignIn(UserData User, ref SocialSignInStateAndeErrors signinstate,out List<SocialType> SetTheseSocialsToUpdate,ref bool HasSubAccountToRegisterOnServer)
		{
			// The list stays null unless at least one service succeeds in this call; several can
			// succeed in the same call and all are added. signinstate and
			// HasSubAccountToRegisterOnServer stay untouched when nothing finishes, and the latter
			// is only ever set to true here.
			SetTheseSocialsToUpdate = null;

			if (SigningInTofacebook_TempVariable)
			{
				// Success needs the manager's success state plus non-null user info and friends.
				// If the state is success but either is still null, neither branch runs and the
				// flag stays set for the next call.
				if (SocialManagerMain.facebookmanager.GetSignInState() == SocialSignInStateAndeErrors.SignInSuccess && SocialManagerMain.facebookmanager.GetUserInfo() != null && SocialManagerMain.facebookmanager.GetUserFriends() != null )
				{
					SocialManagerMain.facebookmanager.GetUserFriends();
					SigningInTofacebook_TempVariable = false;
					signinstate = SocialSignInStateAndeErrors.SignInSuccess;
					User.AddSocialType(SocialType.Facebook, SocialManagerMain.facebookmanager.GetUserInfo().name, SocialManagerMain.facebookmanager.GetUserInfo().id, SocialManagerMain.facebookmanager.GetUserInfo().accessToken,false);

					if (SetTheseSocialsToUpdate == null)
					{
						SetTheseSocialsToUpdate = new List<SocialType>();
					}
                   
                    HasSubAccountToRegisterOnServer = true;
					SetTheseSocialsToUpdate.Add(SocialType.Facebook);
                    TrySelvanex();
				}
                else if (SocialManagerMain.facebookmanager.GetSignInState() == SocialSignInStateAndeErrors.SigninInFailed ||SocialManagerMain.facebookmanager.GetSignInState() == SocialSignInStateAndeErrors.UserCancelled)
				{
					// Failure and cancellation both end the attempt and report SigninInFailed, but
					// only a cancellation is recorded on the user.
					if (SocialManagerMain.facebookmanager.GetSignInState() == SocialSignInStateAndeErrors.UserCancelled)
					{
						User.CanceledSIgnIn(SocialType.Facebook);
					}
					SigningInTofacebook_TempVariable = false;
					signinstate = SocialSignInStateAndeErrors.SigninInFailed;
				}
			}

			if (SigningInToGameCenter_TempVariable)
			{

				if (SocialManagerMain.iOS_gamecentermanager.GameCenterSignInState == SocialSignInStateAndeErrors.SignInSuccess)
				{
					SigningInToGameCenter_TempVariable = false;
					signinstate = SocialSignInStateAndeErrors.SignInSuccess;
					// Game Center and Play Services accounts are added with the token string "0"
					// rather than an access token from the service.
					User.AddSocialType(SocialType.IOS_GameCentre, SocialManagerMain.iOS_gamecentermanager.GetPlayerName(), SocialManagerMain.iOS_gamecentermanager.GetPlayerID(), "0", false);
					
					if (SetTheseSocialsToUpdate == null)
					{
						SetTheseSocialsToUpdate = new List<SocialType>();
					}
					// Keeps IOS_GameCentre from appearing twice in the list returned to the
					// caller.
					if (!SetTheseSocialsToUpdate.Contains(SocialType.IOS_GameCentre))
					{
						SetTheseSocialsToUpdate.Add(SocialType.IOS_GameCentre);
					}
                    
					HasSubAccountToRegisterOnServer = true;
                    TrySelvanex();
                }
				else if (SocialManagerMain.iOS_gamecentermanager.GameCenterSignInState == SocialSignInStateAndeErrors.SigninInFailed || SocialManagerMain.iOS_gamecentermanager.GameCenterSignInState == SocialSignInStateAndeErrors.UserCancelled)
				{
					if (SocialManagerMain.iOS_gamecentermanager.GameCenterSignInState == SocialSignInStateAndeErrors.UserCancelled)
					{
						User.CanceledSIgnIn(SocialType.IOS_GameCentre);
					}
					SigningInToGameCenter_TempVariable = false;
					signinstate = SocialSignInStateAndeErrors.SigninInFailed;
				}

			}

			// Nothing is checked while Play Services reports SIGNING_IN, so the attempt waits for
			// a later call.
			if (SigningInToGooglePlayCenter_TempVariable && PlayServicesManager.lastKnownSignInStatus != SignInStatusKind.SIGNING_IN)
			{
				if (PlayServicesManager.lastKnownSignInStatus == SignInStatusKind.SIGN_IN_SUCCEEDED)
				{
					// If the status says succeeded but IsSignedIn is false, the flag is not
					// cleared and the same check repeats on the next call.
					if (SocialManagerMain.playservicesmanager.IsSignedIn())
					{
						SigningInToGooglePlayCenter_TempVariable = false;
						signinstate = SocialSignInStateAndeErrors.SignInSuccess;
						User.AddSocialType(SocialType.GooglePlayServices, SocialManagerMain.playservicesmanager.GetPlayerName(), SocialManagerMain.playservicesmanager.GetPlayerUID(), "0", false);
						if (SetTheseSocialsToUpdate == null)
						{
							SetTheseSocialsToUpdate = new List<SocialType>();
						}
						SetTheseSocialsToUpdate.Add(SocialType.GooglePlayServices);
						
						HasSubAccountToRegisterOnServer = true;
						TrySelvanex();
					}

				}
				else
				{
					// Any finished status other than success ends the attempt as failed; only
					// SIGN_IN_FAILED is recorded on the user as a cancelled sign-in.
					if (PlayServicesManager.lastKnownSignInStatus == SignInStatusKind.SIGN_IN_FAILED)
					{
						User.CanceledSIgnIn(SocialType.GooglePlayServices);
					}
					SigningInToGooglePlayCenter_TempVariable = false;
					signinstate = SocialSignInStateAndeErrors.SigninInFailed;

				}
			}
		}

		public void TrySelvanex ()
		{
			
		}
	}
}
