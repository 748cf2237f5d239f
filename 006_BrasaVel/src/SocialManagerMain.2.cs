/*
 * Acts as the central social layer. One instance owns the user data and the achievement, sign-in,
 * sharing, screenshot and platform helpers, while the Facebook, Play Services and Game Center
 * managers live in static fields shared by every instance. On Android, OnCreate_Android has to run
 * before construction, because the constructor's cloud save setup only happens when Play Services
 * exists. Each UpdateSocialManager call advances sign-in, starts at most one pending server task,
 * then updates achievements and server queries. Save writes a version number followed by the
 * user's versioned sections; load reads them back and then re-registers the stored socials.
 */
using System;
using System.Collections.Generic;
using Spring.Comms;
using System.IO;
using Newtonsoft.Json;
using BrasaVel.Achievements;
using BrasaVel.CloudSave;
using BrasaVel.Selvanex;
using Android.App;
using Android.Content;
using BrasaVel.PlayServices;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using GalvoVio;
using BrasaVel.Facebook;
using BrasaVel.Share;
using Android.Graphics;

namespace BrasaVel
{
	public class SocialManagerMain
	{

		public static Spring.Comms.SocialType GetThisGameSocial()
		{
			return ThisGameSocial;
		}

		/// <summary>
		/// Written at the head of every save. The loaders compare the saved value against
		/// thresholds, so older files skip sections they never contained.
		/// </summary>
		internal static int VersionNumber = 13;


		//V8, 9/27/19 - Move fixedscoreitems to just score items, removed lockoutinfo, but does not change version since it is not a member variable sidde of the main user object
		//V9, 9/27/19 - Added NonStaticEventRegister
		//V10, 9/27/19 - Add eventTimes
		//V11, 9/27/19 - Adding DoNotTryToResignInToThis
		//V12, 9/27/19 - Adding ghostedpixidmanger

		internal static Spring.Comms.SocialType ThisGameSocial = Spring.Comms.SocialType.Desktop;

		public  BrasaVel.ScreenGrab.ScreenShotManager screenshotmanager;

		UserData User;

		//Each game override by hand that needs player to try and sign in at least once. 
		bool PlayerHasTriedToSigninAtLeastOnce;

		/// <summary>
		/// The GameCenter branches of DoNewsignIn, ResignIn and GetIsSignedIn dereference this
		/// field, so it has to be assigned before they run.
		/// </summary>
		internal static IOSGameCenterManager iOS_gamecentermanager;

		/// <summary>
		/// Set only through OnCreate_Android with UseFacebook true. The Facebook sign-in, sign-out
		/// and user info calls need it to be set.
		/// </summary>
		internal static FacebookManager facebookmanager;

		/// <summary>
		/// Receives the list produced by the sign-in helper during UpdateSocialManager. In the same
		/// call it is merged into socialsToUpdate and reset to null.
		/// </summary>
		List<SocialType> SetTheseSocialsToUpdate;
		/// <summary>
		/// Created by OnCreate_Android when UseGooglePlayGames is true. InitCloudSave,
		/// OnActivityResult and CheckSocialLogOut skip their Play Services work while it is null.
		/// </summary>
		internal static BrasaVel.PlayServices.PlayServicesManager playservicesmanager;

		BrasaVel.Share.Sharemanager sharemanager;

		/// <summary>
		/// Passed by ref to the sign-in helper on each update; a GameCenter sign-in started here
		/// sets it to SigningIn.
		/// </summary>
		public  SocialSignInStateAndeErrors signinstate = SocialSignInStateAndeErrors.None;

		bool SigningInToSteam_TempVariable;

		public static Random rnd = new Random();

		public static bool BlockSaveGameDuringAccountConflict = false;

		public static bool NeedsToGetFriendCode;


		public SocialInitialization Initilization;
		public SocialAchievements Achievements;
		public SocialSignIn signins;

		/// <summary>
		/// Deduplicated set of platforms this instance services. SetSocialsToUpdate adds to it,
		/// achievements update each entry on every UpdateSocialManager call, and
		/// IsSignedInToThisSOcialType reports false for any type not in it.
		/// </summary>
		List<SocialType> socialsToUpdate;

		public BrasaVel.SocialPlatforms.SocialPlatformManager socialplatformmanager;

		BrasaVel.Selvanex.SelvanexManager pixManager;

		public BrasaVel.PixBox.PixBoxManager pixBoxManager;

		// Handle the Cloud Saving Stuff;
		internal static bool UsingPixBox;

		/// <summary>
		/// The constructor turns this on when the game has a friends list. It is cleared once a
		/// display name request is sent, or when a load finds the name already uploaded.
		/// </summary>
		public static bool RetrieveNameOnStartup = false;

		/// <summary>
		/// Cleared once the friends list is requested after a LocalPlatform pair exists, or when a
		/// load finds a FriendsList party.
		/// </summary>
		public static bool WaitingToGetFriendsListOnLogin = false;

		internal static bool HasFriendsList=false;

		/// <summary>
		/// UsingPixBox, HasFriendsList and ThisGameSocial are static, so each construction
		/// overwrites them for every caller. With _HasFriendsList true, the three startup flags are
		/// raised so that later updates fetch the friend code, the display name and the friends
		/// list.
		/// </summary>
		public SocialManagerMain(
			bool DontForgetToCallInitialize,
			Spring.Comms.SocialType inGameSocial,
			bool UsePixBox,
			string PlatformSpecificCloudSaveFileName,
			bool _HasFriendsList = false
			)
		{
			UsingPixBox = UsePixBox;
			HasFriendsList = _HasFriendsList;

			screenshotmanager = new BrasaVel.ScreenGrab.ScreenShotManager();

		
			signinstate = SocialSignInStateAndeErrors.None;

			//Each game override by hand that needs player to try and sign in at least once. 
			PlayerHasTriedToSigninAtLeastOnce = false;
		
			// The same UserData object goes to SocialAchievements, so achievement progress and
			// save data share one object.
			User  = new UserData();
			Achievements = new SocialAchievements(User);
			signins = new SocialSignIn ();
			socialsToUpdate = new List<SocialType> ();
			sharemanager = new Share.Sharemanager ();

			socialplatformmanager = new BrasaVel.SocialPlatforms.SocialPlatformManager();

			pixManager = new SelvanexManager (this);
			ThisGameSocial = inGameSocial;

			if (UsePixBox) {
				pixBoxManager = new PixBox.PixBoxManager ();
			}


			if (HasFriendsList) {
				NeedsToGetFriendCode = true;
				RetrieveNameOnStartup = true;
				WaitingToGetFriendsListOnLogin = true;
			}
			// Important.  This will init cloudsave.
			InitCloudSave(PlatformSpecificCloudSaveFileName);
		}

		/// <summary>
		/// Only InitCloudSave reads this. CloudSaveImage must therefore be called before
		/// construction for the image to reach CloudSaveManager.Init.
		/// </summary>
		static Android.Graphics.Bitmap saveBitmap;

		public static void CloudSaveImage(Android.Graphics.Bitmap bitmap) {
			saveBitmap = bitmap;
		}
			
 
	



		/// <summary>
		/// Calls CloudSaveManager.Init with the Play Services games helper and saveBitmap only when
		/// playservicesmanager exists; otherwise it does nothing.
		/// </summary>
		public static void InitCloudSave(string saveFileName)
		{
			if (playservicesmanager != null) {
				BrasaVel.CloudSave.CloudSaveManager.Init (playservicesmanager.gpgsm,saveBitmap);
			}
		}


		/// <summary>
		/// Registers the IDs with the achievement manager, sets up the user's per-platform
		/// achievement state, then adds GooglePlayGames to the update list so that later updates
		/// push progress.
		/// </summary>
		public void InitializeGoogePlay( List<string> AchievemntIDs, List<string> LeaderBoards)
		{
			Achievements.InitializeGoogePlay (AchievemntIDs, LeaderBoards);
			User.SetUpAchievements (AchievemntIDs, SocialType.GooglePlayGames);
			SetSocialsToUpdate (SocialType.GooglePlayGames);
		}

		/// <summary>
		/// Only adds Steam to the update list. Steam achievement titles are registered through
		/// SocialAchievements.InitializeSteamAchievementsAndLeaderBoard instead.
		/// </summary>
		public void InitializeSteam( )
		{

			SetSocialsToUpdate (SocialType.Steam);
		}

		public void InitializeGameCenter(List<string> AchievemntIDs, List<string> LeaderBoards)
		{
			
			Achievements.InitializeGameCenter (AchievemntIDs, LeaderBoards);

			User.SetUpAchievements (AchievemntIDs, SocialType.GameCenter);





			SetSocialsToUpdate (SocialType.GameCenter);
		}

		/// <summary>
		/// Android entry point that must precede construction so InitCloudSave sees the Play
		/// Services manager. Each call creates a new PlayServicesManager and replaces any earlier
		/// one, while the Facebook manager is reused once it exists.
		/// </summary>
		public	static void OnCreate_Android( Activity _mainActivity,bool UseFacebook=true, bool UseGooglePlayGames=true)
		{

			if (UseFacebook) 
			{
				InitializeFacebookSDK(_mainActivity);	
			}

			if (UseGooglePlayGames) {
				playservicesmanager = new PlayServices.PlayServicesManager (_mainActivity);

			}
		}

		private static void InitializeFacebookSDK (Activity _mainActivity)
		{
			if (facebookmanager == null) {
				facebookmanager = new FacebookManager ();
			}
			facebookmanager.InitializeFacebookSDK (_mainActivity);
		}


		/// <summary>
		/// Forwards activity results to whichever platform managers exist. Before forwarding, a
		/// cancelled result for the save games request code marks the cloud save state as failed.
		/// </summary>
		public static void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{

			if ((requestCode == GooglePlayServices.GooglePlayServicesManager.googleApiSaveGamesCode) && (resultCode == Result.Canceled)) {
				BrasaVel.CloudSave.CloudSaveManager.cloudesavestate = CloudSaveState.Saving_SaveFailed;
			}

			if (facebookmanager != null) {
				facebookmanager.GetCallBackManager ().OnActivityResult (requestCode, (int)resultCode, data);
			}

			if (playservicesmanager != null) {
				playservicesmanager.gpgsm.OnActivityResult (requestCode, resultCode, data);
			}
		}

		public void InitializeKartridge()
		{
		}

		//This is implemneted like this so that we can call Social Manager and be told if we need to show a friends UI when we are first launching the game and should have them anyway.... Like when it is the first launch of the game. 
		public bool GetPlatformUIOverlayActive()
		{
		return false;

		}
		public void GetFriendsFromSocialPlatform(List<SocialType> platformsToGet,out bool WasStartedSuccesfully)
		{
			this.socialplatformmanager.GetFriendsFromSocialPlatform (platformsToGet, this, out WasStartedSuccesfully);

		}

		public void GetEventsFromServer()
		{
			BrasaVel.ServerQuery.ServerQueryManager.TryTGetLatestEventsFromServer (this.User);
			
		}




		/// <summary>
		/// A linear scan keeps the list free of duplicates. For example, adding GooglePlayGames
		/// twice leaves one entry, so its achievements are updated once per call.
		/// </summary>
		public void SetSocialsToUpdate (SocialType socialtypetoupdate)
		{

			bool HasThisType = false;
			for (int i = 0; i < socialsToUpdate.Count; i++) {
				if (socialsToUpdate [i] == socialtypetoupdate) {
					HasThisType = true;
				}
			}

			if (HasThisType == false) {
				socialsToUpdate.Add (socialtypetoupdate);
			}
		}

		public bool HasThisSocialType(SocialType socialtype)
		{
			for (int i = 0; i < socialsToUpdate.Count; i++) {
				if (socialsToUpdate [i] == socialtype) {
					return true;
				}
			}
			return false;
		}

	

		/// <summary>
		/// Queries the server only when the user has no stored pair for the type, so an existing
		/// pair is not fetched again here.
		/// </summary>
		public void TryToGetExisitingSocialFromServer(
			Spring.Comms.SocialType socialtype,
			string SelvanexUID)
		{
			bool hasthissocieadlready;

			this.User.socialpaircontainer.GetThisSocialPair (socialtype, out hasthissocieadlready);

			if (hasthissocieadlready == false) {
				User.TryToGetSocialFromServer (socialtype, SelvanexUID);
			} 
		}


		public bool PlayerHasPreviouslySkippedThisSignIn(SocialType socialtype)
		{
			return User.PlayerHasPreviouslySkippedThisSignIn (socialtype);
		}

		/// <summary>
		/// A signed-in platform still reads false here until it is in socialsToUpdate, because the
		/// live check only runs for listed types.
		/// </summary>
		public bool IsSignedInToThisSOcialType(SocialType socialtype)
		{
			for (int i = 0; i < socialsToUpdate.Count; i++) {
				if (socialsToUpdate [i] == socialtype) {
					return GetIsSignedIn (socialtype);
				}

			}
			return false;
		}




	


		/// <summary>
		/// Replaces only this class's reference; SocialAchievements keeps the UserData it received
		/// at construction.
		/// </summary>
		public void OverwriteUserForTest(UserData injecteduser)
		{
			User = injecteduser;
		}

		public UserData GetUser()
		{
			return User;
		}


		/// <summary>
		/// Starts a request only when the user has a LocalPlatform pair, and prefixes that pair's
		/// UID through SocialTypes.PrependReturn before sending. DidStartCall stays false
		/// otherwise.
		/// </summary>
		public	void GetMyScoreFromServer(
			string LeaderboardUID,
			out bool DidStartCall,
			int GetThieManyBeloAndAbove = 0)
		{


			List<string> UIDsToGet = new List<string> ();
			UserData myUser = GetUser ();
			DidStartCall = false;
			
			bool blahbool;
			SocialPair pair = myUser.socialpaircontainer.GetThisSocialPair (Spring.Comms.SocialType.LocalPlatform, out blahbool);
			if (blahbool) {
				string PID = pair.UID;
				PID = Spring.Comms.SocialTypes.PrependReturn (Spring.Comms.SocialType.LocalPlatform, PID);
				UIDsToGet.Add (PID);
				// Throughout this class the third argument is true for player IDs and false for
				// clan IDs.
				BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDsToGet, true, GetThieManyBeloAndAbove);


				DidStartCall = true;
			}
	



		}




		/// <summary>
		/// Sends PIXID unchanged, unlike GetMyScoreFromServer, which prefixes the UID.
		/// </summary>
		public	void GetThisScoreFromServer(
			string LeaderboardUID,
			string PIXID,
			int GetThieManyBeloAndAbove = 0)
		{


			List<string> UIDsToGet = new List<string> ();
			UIDsToGet.Add (PIXID);
			BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDsToGet, true, GetThieManyBeloAndAbove);




		}




		/// <summary>
		/// Builds one entry from each party member's SelvanexUID. Nothing is sent if the user has
		/// no party of clantype.
		/// </summary>
		public	void GetClanMembersIndivdualScoresFromServer(
			string LeaderboardUID,
			Spring.Comms.PartyType clantype)
		{
			bool blahbool;
			BrasaVel.Friends.PartyList clan = User.Partylists.GetThisParty (clantype, out blahbool);
			if (blahbool) {
				List<string> UIDs = new List<string> ();

				for (int i = 0; i < clan.partypeople.Count; i++) {
					UIDs.Add (clan.partypeople [i].SelvanexUID);
				}



				BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDs, true);
			}
		}

		/// <summary>
		/// Queries the clan itself by its ClanID rather than its members.
		/// </summary>
		public	void GetClanScoresFromServer(
			string LeaderboardUID,
			Spring.Comms.PartyType clantype)
		{
			bool blahbool;
			BrasaVel.Friends.PartyList clan = User.Partylists.GetThisParty (clantype, out blahbool);
			if (blahbool) {
				List<string> UIDs = new List<string> ();

				UIDs.Add (clan.GetClanDescriptor ().ClanID);


				BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDs, false);
			}
		}



		/// <summary>
		/// Sends an empty ID list together with GetThisRank; the default range argument here is 5.
		/// </summary>
		public	void GetScoresByRank(string LeaderboardUID,
			int GetThisRank,
			int GetThieManyBeloAndAbove = 5)
		{
			System.Collections.Generic.List<string> UIDsToGet = new System.Collections.Generic.List<string> ();
			BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDsToGet, true, GetThieManyBeloAndAbove,GetThisRank);




		}
		/// <summary>
		/// Reads the party from the user argument rather than from this instance's User.
		/// </summary>
		public	void GetMyClanScoreFromServer(
			string LeaderboardUID,
			UserData user,
			Spring.Comms.PartyType partyclan,
			int GetThieManyBeloAndAbove = 5)
		{
			bool blahbool;
			BrasaVel.Friends.PartyList clan = user.Partylists.GetThisParty (partyclan, out blahbool);
			if (blahbool) {
				List<string> UIDsToGet = new List<string> ();

				UIDsToGet.Add (clan.GetClanDescriptor ().ClanID);


				BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDsToGet, false, GetThieManyBeloAndAbove);
			}
		}

		public	void GetClanScoreByRank(
			string LeaderboardUID,
			int TargetRank,
			int GetThieManyBeloAndAbove = 0)
		{
			System.Collections.Generic.List<string> UIDsToGet = new System.Collections.Generic.List<string> ();

			BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDsToGet, false,GetThieManyBeloAndAbove, TargetRank);
		}

		public	void GetClanScoreFromServer(string LeaderboardUID,string ClanUID, int GetThieManyBeloAndAbove = 5)
		{
			System.Collections.Generic.List<string> UIDsToGet = new System.Collections.Generic.List<string> ();
			UIDsToGet.Add (ClanUID);
			BrasaVel.ServerQuery.ServerQueryManager.GetScoreFromLeaderBoard (LeaderboardUID, UIDsToGet, false, GetThieManyBeloAndAbove );
		}
			
		public SocialPair getThisSocialPair(Spring.Comms.SocialType socialtype, out bool HasThisSocial)
		{

		 return	User.GetThisSocialPair(socialtype, out HasThisSocial);

		}

		 

		//pass ResignIn_OrFirstTryOnly ONLY FOR IOS
		public void SignInTo(Spring.Comms.SocialType socialtype,bool ResignIn_OrFirstTryOnly = false)
		{
			// A user with no stored pair gets a fresh sign-in, unless ResignIn_OrFirstTryOnly is
			// set and a try was already recorded. For example, with the flag true and a prior try,
			// nothing starts. A user with a pair is signed in again unless
			// DoNotTryToResignInToThis blocks GooglePlayGames or Facebook.
			bool HasAlreadySocialBeforeSignIn;
			SocialPair sp = User.GetThisSocialPair (socialtype, out HasAlreadySocialBeforeSignIn);
			if (HasAlreadySocialBeforeSignIn == false) {

				// The attempt is recorded before sign-in starts, so a later first-try-only call
				// skips this type even if this attempt fails.
				if (ResignIn_OrFirstTryOnly == false || User.GetPlayerHasTriedToSigninAtLeastOnce(socialtype) == false) {
							PlayerHasTriedToSigninAtLeastOnce = true;
					User.SetPlayerHasTriedToSignInAtLeastOnce (socialtype);
					DoNewsignIn (socialtype);
				}

	

			} else {
				if (!((socialtype == Spring.Comms.SocialType.GooglePlayGames) && User.DoNotTryToResignInToThis [(int)Spring.Comms.SocialType.GooglePlayGames])) {
					if(!((socialtype == Spring.Comms.SocialType.Facebook)&&User.DoNotTryToResignInToThis[(int)Spring.Comms.SocialType.Facebook]))
					{
					ResignIn (socialtype);
					}
				}
			}

			// Runs on every path, including when no sign-in was started above.
			User.ResignIn (socialtype);
		}


		/// <summary>
		/// Raises the matching in-progress flag on the sign-in helper and calls the platform
		/// manager. Any type other than these three does nothing, and only GameCenter also sets
		/// signinstate.
		/// </summary>
		private void DoNewsignIn(Spring.Comms.SocialType socialtype)
		{
			
			switch (socialtype) 
			{
			case SocialType.GameCenter:

				iOS_gamecentermanager.SignIn ();
				signinstate = SocialSignInStateAndeErrors.SigningIn;
				signins.SigningInToGameCenter_TempVariable = true;
				break;
			case SocialType.GooglePlayGames:
				signins.SigningInToGooglePlayCenter_TempVariable = true;
				playservicesmanager.SignIn ();

				break;
			case SocialType.Facebook:
				signins.SigningInTofacebook_TempVariable = true;
				facebookmanager.SignIn ();


				break;
			

			}
		}

		private void ResignIn(Spring.Comms.SocialType socialtype)
		{


			switch (socialtype) 
			{
			case SocialType.GameCenter:

				iOS_gamecentermanager.SignIn ();
				signinstate = SocialSignInStateAndeErrors.SigningIn;
				signins.SigningInToGameCenter_TempVariable = true;
				break;
			case SocialType.GooglePlayGames:
				signins.SigningInToGooglePlayCenter_TempVariable = true;
				playservicesmanager.SignIn ();

				break;
			case SocialType.Facebook:
				signins.SigningInTofacebook_TempVariable = true;
				facebookmanager.SignIn ();


				break;


			}
		}

		/// <summary>
		/// Only Facebook has a sign-out action; every other type, GooglePlayGames included, returns
		/// with no change.
		/// </summary>
		public void SignOut(Spring.Comms.SocialType socialtype)
		{

			switch (socialtype) {
			case Spring.Comms.SocialType.Facebook:
				
				facebookmanager.SignOut ();
				break;
			case Spring.Comms.SocialType.GooglePlayGames:

				break;
			}
		}
		/// <summary>
		/// Steam always reads as signed in, and LocalPlatform means a live server connection. Any
		/// type without a case reads false.
		/// </summary>
		public bool GetIsSignedIn(Spring.Comms.SocialType socialtype)
		{
			switch (socialtype) 
			{
			case SocialType.GameCenter:
				return iOS_gamecentermanager.GetIsAuthenticated ();

			
			case SocialType.GooglePlayGames:
				return playservicesmanager.IsSignedIn ();

			case SocialType.Facebook:
				bool tempblahbol = true;
				return facebookmanager.IsSignedIn () && tempblahbol;

			case SocialType.Steam:
			return true;
			case SocialType.LocalPlatform:
				return SpringCommManager.Singleton.ConnectedToServer;
			}

			return false;
		}


		/// <summary>
		/// Android is checked before iOS, and any other platform falls back to Desktop.
		/// </summary>
		public static SocialType GetBestSocialTypeForThisPlatform()
		{
			SocialType sc = SocialType.Desktop;

			if (GalvoVio.Flags.PlatformIsAndroid == true) {
				sc = SocialType.GooglePlayGames;
			} else if (GalvoVio.Flags.PlatformIsIOS == true) {
				sc = SocialType.GameCenter;
			}

			return sc;

		}

		/// <summary>
		/// Order matters here. The sign-in helper runs first so that newly signed-in platforms join
		/// socialsToUpdate before achievements are updated at the end of the same call.
		/// </summary>
		public void UpdateSocialManager()
		{
			sharemanager.UpdateShareManager (screenshotmanager);


			// The helper can change User.HasSubAccountToRegisterOnServer through the ref, and that
			// flag drives the registration branch below.
			signins.UpatdeSocialSignIn (User, ref signinstate,out SetTheseSocialsToUpdate, ref User.HasSubAccountToRegisterOnServer);
			if (SetTheseSocialsToUpdate != null) {
				for (int k = 0; k < SetTheseSocialsToUpdate.Count; k++) {
					SetSocialsToUpdate (SetTheseSocialsToUpdate [k]);
				}

				SetTheseSocialsToUpdate = null;
			}




			// One-shot request: the flag is cleared before scrubbing, so each raise causes one
			// scrub.
			if (Flags.ScribPartiesNow == true) {
				Flags.ScribPartiesNow = false;
				User.ScrubAllParties ();
			}



			// Server work waits for a connection and no running request. The else-if chain then
			// starts at most one task per call, in this priority order: sub-account registration,
			// name retrieval, name upload, friend code, friends list, account conflict refresh.
			if (SpringCommManager.Singleton.ConnectedToServer
				&& BrasaVel.ServerQuery.ServerQueryManager.IsRunningServerRequest == false) {
				if (this.User.HasSubAccountToRegisterOnServer == true) {
					// The list call also takes the flag by ref. An empty result clears the flag
					// here so this branch stops being chosen.
					List<SocialType> SocialTypesToRegisterOnServer = this.User.GetSocialsNotRegisteredOnServer (ref User.HasSubAccountToRegisterOnServer);

					if (SocialTypesToRegisterOnServer.Count > 0) {
						

						this.pixManager.RegisterNewSubAccount (SocialTypesToRegisterOnServer, this.User, ThisGameSocial);
					} else {
						User.HasSubAccountToRegisterOnServer = false;
					}
				} else if (RetrieveNameOnStartup == true) {
					// Name retrieval waits until a LocalPlatform pair exists, and the flag is
					// cleared only when the request is actually made.
					bool hastemp;
					SocialPair tempPair = User.GetThisSocialPair (SocialType.LocalPlatform, out hastemp);
					if (hastemp == true) {
						RetrieveNameOnStartup = false;
						User.GetMyDisplayNameFromServer ();
					}
				}  else if (User.socialpaircontainer.DisplayNameHasBeenUploadedToServer == false && HasFriendsList == true ) {
					bool hastemp;
					SocialPair tempPair = User.GetThisSocialPair (SocialType.LocalPlatform, out hastemp);
					if (hastemp == true) {
						// A null or empty name leaves DisplayNameHasBeenUploadedToServer false, so
						// the upload is tried again on later calls. The flag is set before the
						// request, so a request that fails is not repeated.
						string thename = User.socialpaircontainer.PrimaryDisplayName;
						if (thename != null && thename.Length > 0) {
							User.socialpaircontainer.DisplayNameHasBeenUploadedToServer = true;
							BrasaVel.ServerQuery.ServerQueryManager.TryToUpdateDisplayName (thename, tempPair.UID);
						}
					}
				} else if (NeedsToGetFriendCode==true) {
					bool hasC;
					// An existing Code pair ends the friend code step without a request. Otherwise
					// the code is requested once a LocalPlatform pair exists.
					SocialPair C = User.GetThisSocialPair (SocialType.Code, out hasC);
					if (hasC == true) {
						NeedsToGetFriendCode = false;
					} else {
						bool hasAtLEAST_ONE;
						SocialPair tempPair = User.GetThisSocialPair (SocialType.LocalPlatform, out hasAtLEAST_ONE);
						if (hasAtLEAST_ONE) {
							//Request The User's friend code
							BrasaVel.ServerQuery.ServerQueryManager.GetOwnFriendCode(User,false);
							NeedsToGetFriendCode = false;
						}
					}
				}
				else if (WaitingToGetFriendsListOnLogin == true) {
					bool AtLeastOneSocial;
					SocialPair tempPair = User.GetThisSocialPair (SocialType.LocalPlatform, out AtLeastOneSocial);
					if (AtLeastOneSocial == true) {
						User.GetFriendsList ();
						WaitingToGetFriendsListOnLogin = false;
					}

				}
				//This should come after we have hadone all our goodd behaviour, in case we have outstanding transactions
				else if (BrasaVel.AccountConflict.AccountConflictStatus.AccountNeedsToRefreshData == true) {
					BrasaVel.AccountConflict.AccountConflictStatus.RefreshData (User);
					}
				// Runs on every connected, idle call, whichever branch above was taken.
				BrasaVel.ServerQuery.GhostedPixIdHandler.HandleGhostedPixId(User);
				}

					

			

				// Runs whether or not the server is connected, as do the achievement and server
				// query updates that follow.
				if (pixBoxManager != null) {
					pixBoxManager.UpdatePixBoxManager (User);
				}

			Achievements.UpdateSocialAchievements (socialsToUpdate);

			BrasaVel.ServerQuery.ServerQueryManager.UpdateServerQuerys (User);
		}

		public void UpdateAfterBaseDraw(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphics)
		{
			screenshotmanager.UpdatescreenshotstatusAfterBaseDraw (graphics);
		}

		/// <summary>
		/// Checks the Play Services logout state first so the resulting flag is included in this
		/// save. It then writes the version, the sign-in flag, the socials, and sections V1 to V12
		/// except V3 and V8, in the order LoadSocialManager reads them. A new section has to go at
		/// the end of both.
		/// </summary>
		public void SaveSocialManager(Writer writer)
		{
			CheckSocialLogOut (User);

			writer.WriteInt ("s", VersionNumber);
			writer.WriteBool ("s", this.PlayerHasTriedToSigninAtLeastOnce);
			User.SaveSocials (writer);
			User.SaveV1 (writer);
			User.SaveV2 (writer);
			User.SaveV4 (writer);
			User.SaveV5 (writer);
			User.SaveV6 (writer);
			User.SaveV7 (writer);
			User.SaveV9 (writer);
			User.SaveV10 (writer);
			// With VersionNumber at 13, both guarded sections are written, which matches the
			// loaders: they read V11 above version 10 and V12 above version 11.
			if (VersionNumber >= 11) {
				User.SaveV11(writer);
			}
			if (VersionNumber >= 12) {
				User.SaveV12 (writer);
			}
		}
		//WE do this here because it relies on logged in status and hence we need to do this right after login. 
		private void CheckSocialLogOut(UserData User) {

			// Sets DoNotTryToResignInToThis for GooglePlayGames when the user has a Play Services
			// pair and the manager reports a logout or a refused login. SignInTo then skips
			// signing in again for that type.
			if (playservicesmanager != null) {
				if (User.DoNotTryToResignInToThis [(int)Spring.Comms.SocialType.GooglePlayGames] == false) {
					bool AtLeastOne;
					SocialPair UserPair =User.socialpaircontainer.GetThisSocialPair(Spring.Comms.SocialType.GooglePlayGames,out AtLeastOne);
					if (AtLeastOne == true) {
						if (playservicesmanager.LoggedOutOrRefusedLogin == true) {
							User.DoNotTryToResignInToThis [(int)Spring.Comms.SocialType.GooglePlayGames] = true;
						}
					}
				}
			}
		}
		    
		/// <summary>
		/// Binary twin of the Writer overload. The field order must stay identical so that
		/// LoadSocialManager(BinaryReader) reads it back.
		/// </summary>
		public void SaveSocialManager(BinaryWriter binarywriter)
		{
			CheckSocialLogOut (User);

			binarywriter.Write (VersionNumber);
			binarywriter.Write(this.PlayerHasTriedToSigninAtLeastOnce);
			User.SaveSocials (binarywriter);
			User.SaveV1 (binarywriter);
			User.SaveV2 (binarywriter);
			User.SaveV4 (binarywriter);
			User.SaveV5 (binarywriter);
			User.SaveV6 (binarywriter);
			User.SaveV7 (binarywriter);
			User.SaveV9 (binarywriter);
			User.SaveV10 (binarywriter);
			if (VersionNumber >= 11) {
				User.SaveV11(binarywriter);
			}
			if (VersionNumber >= 12) {
				User.SaveV12 (binarywriter);
			}
		}

		/// <summary>
		/// Each section is read when the stored version is at least its number. For example, a
		/// version 7 file reads V1, V2, V4, V5, V6 and V7 and then stops, while a version 0 file
		/// reads only the flag and the socials.
		/// </summary>
		public void LoadSocialManager(Reader reader, bool IsCloudSaveComparrisonLoad)
		{
			int VersionNumberFromLoad = 0;
			reader.ReadInt ("s", ref VersionNumberFromLoad);
			reader.ReadBool ("s", ref this.PlayerHasTriedToSigninAtLeastOnce);
			User.LoadSocials (reader,VersionNumberFromLoad, IsCloudSaveComparrisonLoad);

			if (VersionNumberFromLoad > 0) {
				User.LoadV1 (reader, VersionNumberFromLoad);
			}

			if (VersionNumberFromLoad > 1) {
				User.LoadV2 (reader);
			}

			if (VersionNumberFromLoad > 3) {
				User.LoadV4 (reader,VersionNumberFromLoad);
			}
			if (VersionNumberFromLoad > 4) {
				User.LoadV5 (reader,VersionNumberFromLoad);
			}
			if (VersionNumberFromLoad > 5) {
				User.LoadV6 (reader);
			}

			if (VersionNumberFromLoad > 6) {
				User.LoadV7 (reader, VersionNumberFromLoad);
			}

			if (VersionNumberFromLoad > 8) {
				User.LoadV9 (reader);
			}
			if (VersionNumberFromLoad > 9) {
				User.LoadV10 (reader);
			}
			if (VersionNumberFromLoad > 10) {
				User.LoadV11 (reader);
			}
			if (VersionNumberFromLoad > 11) {
				User.LoadV12 (reader);
			}
			OnSocialManagerLoad (VersionNumberFromLoad);
		}


		/// <summary>
		/// Runs after either loader. Every social with a stored pair rejoins socialsToUpdate,
		/// startup flags are cleared when the loaded data shows their work is done, and files older
		/// than version 8 force a display name upload.
		/// </summary>
		private void OnSocialManagerLoad(int VersionNumberFromLoad)
		{
			//We whould resync possible Leaderboards parties and achievements after we have loaded
			// We should make sure the following when we load up. 
			List<SocialType> ListofPossibleSocials = User.socialpaircontainer.GetAllAvaialbleSocials ();

			bool blah;


			for (int i = 0; i < ListofPossibleSocials.Count; i++) {
				SetSocialsToUpdate (ListofPossibleSocials [i]);
			}

			if (User.socialpaircontainer.DisplayNameHasBeenUploadedToServer == true) {
				RetrieveNameOnStartup = false;
			}

			// Only the found flag is used: an existing FriendsList party means the login-time
			// fetch is not needed.
			User.Partylists.GetThisParty (PartyType.FriendsList, out blah);
			if (blah == true) {
				WaitingToGetFriendsListOnLogin = false;
			}

			if (VersionNumberFromLoad < 8) {
				BrasaVel.Helpers.ForceDIsplayNameCheck.ForceUploadDisplayName (User);
			}
			// Parties are validated against connectedPlayers last, after every section has been
			// loaded.
			User.Partylists.VallidateAllPartiesOnLoad (User.connectedPlayers);
		}
		/// <summary>
		/// Must keep the same thresholds as the Writer-based loader, since both pass the version
		/// into OnSocialManagerLoad.
		/// </summary>
		public void LoadSocialManager(BinaryReader binaryreader, bool IsCloudSaveComparrisonLoad)
		{
			int VersionNumberFromLoad = 0;
			VersionNumberFromLoad = binaryreader.ReadInt32 ();
			this.PlayerHasTriedToSigninAtLeastOnce = binaryreader.ReadBoolean();
			User.LoadSocials (binaryreader,VersionNumberFromLoad, IsCloudSaveComparrisonLoad);

			if (VersionNumberFromLoad > 0) {
				User.LoadV1 (binaryreader, VersionNumberFromLoad);
			}

			if (VersionNumberFromLoad > 1) {
				User.LoadV2 (binaryreader);
			}
			if (VersionNumberFromLoad > 3) {
				User.LoadV4 (binaryreader,VersionNumberFromLoad);
			}
			if (VersionNumberFromLoad > 4) {
				User.LoadV5 (binaryreader,VersionNumberFromLoad);
			}
			if (VersionNumberFromLoad > 5) {
				User.LoadV6 (binaryreader);
			}

			if (VersionNumberFromLoad > 6) {
				User.LoadV7 (binaryreader, VersionNumberFromLoad);
			}
			if (VersionNumberFromLoad > 8) {
				User.LoadV9 (binaryreader);
			}
			if (VersionNumberFromLoad > 9) {
				User.LoadV10 (binaryreader);
			}
			if (VersionNumberFromLoad > 10) {
				User.LoadV11 (binaryreader);
			}
			if (VersionNumberFromLoad > 11) {
				User.LoadV12 (binaryreader);
			}

			OnSocialManagerLoad (VersionNumberFromLoad);

		}

		public void TakeScreenShotAndShare(ShareTarget sharetarget)
		{
			sharemanager.takeScreenShotNowAndShare (sharetarget);
		}


		public List<SocialPair> GetFriendsFromAllSignedInAccounts_PlatformCallNotFriendsList_Deprecated(SocialManager_SocialType_Deprecate JustGetThisSocialType = SocialManager_SocialType_Deprecate.None,
			bool AddAllToFreindsList=false)
		{
			return BrasaVel.Friends.PlatformFreindsGetter.GetFriendsFromAllSignedInAccounts_PlatformCallNotFriendsList_Deprecated (JustGetThisSocialType);
		}






		public void SignOutOf(SocialManager_SocialType_Deprecate social)
		{
			if (social == SocialManager_SocialType_Deprecate.Facebook) {
				facebookmanager.SignOut ();
			}
		}



		public Facebook.FacebookUser GetUserInfo()
		{
			return facebookmanager.GetUserInfo ();
		}








	}
}
