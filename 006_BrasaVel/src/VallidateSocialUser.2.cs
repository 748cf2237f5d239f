using System;
using Spring.Comms;

namespace BrasaVel
{
	/// <summary>
	/// Makes sure the user has the accounts the server needs, and reports whether any of them must
	/// be registered with the server again.
	/// </summary>
	public class VallidateSocialUser
	{
		public VallidateSocialUser ()
		{
		}

		/// <summary>
		/// Vallidates the accounts for spring user.
		/// </summary>
		/// <returns><c>true</c>, if accounts for spring user was vallidated, <c>false</c> otherwise.</returns>
		/// <param name="User">User.</param>
		/// <param name="ThisGame">This game.</param>
		public static bool VallidateAccountsForSpringUser(UserData User, SocialType ThisGame){
			bool ReregistrationNeeded = false;

			//if the user doesnt have a social account for this game create a new one
			//only do this if there is not a valid eixsting spring account already
			bool HasThisSocial;

			// A missing pair, a null UID or an empty UID all count as no account. A new GUID
			// becomes the UID, so the identity is local until it is registered.
			SocialPair temppair = User.GetThisSocialPair (ThisGame, out HasThisSocial);
			//make sure the spring account exists and actually is valid
			if (!HasThisSocial || temppair.UID == null || temppair.UID.Length == 0) {
				//when switching between platforms the original user needs to be preserved
				User.AddSocialType(ThisGame, "", System.Guid.NewGuid().ToString(), "");
				ReregistrationNeeded = true;
			}

			//make sure the users Main check possible platform has a valid ID to describe it. If not then use the spring account
			temppair = User.GetThisSocialPair(SocialManagerMain.GetBestSocialTypeForThisPlatform(), out HasThisSocial);
			// A platform or Facebook pair without a valid SPRING_ACCOUNT UID is marked
			// unregistered, so it is registered again under a spring account.
			if (HasThisSocial) {
				SocialPair tempcheckspringpair = User.GetThisSocialPair (SocialType.SPRING_ACCOUNT, out HasThisSocial);
				if (!HasThisSocial || tempcheckspringpair.UID == null || tempcheckspringpair.UID.Length == 0) {
					temppair.RegisteredWithServer = false;
					ReregistrationNeeded = true;
				}
			}

			//do the same for facebook
			temppair = User.GetThisSocialPair(SocialType.FACEBOOK, out HasThisSocial);
			if (HasThisSocial) {
				SocialPair tempcheckspringpair = User.GetThisSocialPair (SocialType.SPRING_ACCOUNT, out HasThisSocial);
				if(!HasThisSocial || tempcheckspringpair.UID == null || tempcheckspringpair.UID.Length == 0){
					temppair.RegisteredWithServer = false;
					ReregistrationNeeded = true;
				}
			}

			return ReregistrationNeeded;
		}
	}
}
