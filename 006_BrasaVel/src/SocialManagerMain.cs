/*
 * Coordinates social sign-in, achievements, leaderboards, friend and server requests, and the
 * saving of social user state, all around one UserData object. Android hooks (OnCreate_Android,
 * OnActivityResult) fill the static Facebook and Play Services managers, so they can run before an
 * instance exists. UpdateSocialManager is the per-tick driver. It runs sharing and sign-in, pumps
 * server replies, and then, while connected and idle, runs at most one step of the startup server
 * chain. After that it updates PixBox, achievements, cloud save and the server queries. Saves
 * write the version number first, then a fixed sequence of user blocks. Loads read only the blocks
 * that version contained, then rebuild runtime flags in OnSocialManagerLoad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrasaVel.ScreenGrab;
using BrasaVel.Facebook;
using BrasaVel.Achievements;
using Spring.Comms;
using BrasaVel.PlayServices;
using Android.Content;
using Android.App;
using Newtonsoft.Json;
using System.Linq.Expressions;
using GooglePlayServices;
using BrasaVel.Share;
using BrasaVel.SocialPlatforms;
using BrasaVel.PixBox;
using BrasaVel.Selvanex;
using BrasaVel.ServerQuery;
using Microsoft.Xna.Framework.Graphics;
using BrasaVel.Steam;
using BrasaVel.AccountConflict;
using BrasaVel.Helpers;
using BrasaVel.Friends;



namespace BrasaVel
{
    #region The Main Class
    /// <summary>
    /// Many subsystems are static so that the static Android entry points and other classes can
    /// reach them without holding this instance.
    /// </summary>
    public class SocialManagerMain
    {

        public ScreenShotManager screenshotmanager;
        UserData User; //Child container class holdes all the state variables. Store all user info IN this User Container


        /// <summary>
        /// Becomes true when SignInTo starts a sign-in attempt. It is saved and loaded as the
        /// second field, right after the version number.
        /// </summary>
        bool PlayerHasTriedToSigninAtLeastOnce;

        public static System.Random rnd = new System.Random();
        /// <summary>
        /// Written first in every save. The save methods gate the V11, V12 and V16 blocks on it,
        /// and loading compares the stored copy to decide which blocks to read.
        /// </summary>
        internal static new int VersionNumber = 16; //changed from 15 to 16 v.743
        /// <summary>
        /// Set by the constructor and passed to the server when new sub-accounts are registered. It
        /// stays None until an instance is built.
        /// </summary>
        internal static SocialType ThisGameSocial = SocialType.None;


        #region Subsystems
        //have to do custom subsystems so we can support networked games
        //GameCenter
        internal static IOSGameCenterManager iOS_gamecentermanager;
       
        //Facebook
        internal static FacebookManager facebookmanager;
        //Sub System Initization
        public SocialInitialization Initilization;
        //Achievements and Leaderboards
        public SocialAchievements Achievements;
        /// <summary>
        /// Filled by the sign-in update each tick through an out parameter, merged into
        /// socialsToUpdate, then set back to null.
        /// </summary>
        List<SocialType> SetTheseSocialsToUpdate;
        internal static SteamManager steam_manager;
        //Google Play Services
        internal static PlayServicesManager playservicesmanager;
        
            
        //Sharing
        Sharemanager sharemanager;

        //SignIn Manager
        public SocialSignIn signins;
        /// <summary>
        /// Passed by ref into the sign-in update every tick. Starting a Game Center sign-in sets it
        /// to SigningIn.
        /// </summary>
        public SocialSignInStateAndeErrors signinstate; //higher level class for doing signin stuff for actual social classes

        public SocialPlatformManager socialplatformmanager;
        #endregion
        bool SigningInToSteam_TempVariable = false; 



        //Server Side Comms and Integration
        public static bool NeedsToGetFriendCode;
        public static bool RetrieveNameOnStartup;
        public static bool WaitingToGetFriendsListOnLogin;
        SelvanexManager pixManager;



        /// <summary>
        /// Only read when InitCloudSave runs, so a bitmap stored after cloud save has been
        /// initialized is not handed to CloudSaveManager.Init.
        /// </summary>
        static Android.Graphics.Bitmap saveBitmap; //workin default, can be problems with this variable being updated by sign-in massage while game is in plaay

        /// <summary>
        /// The platforms that achievements update and sign-in checks consult. SetSocialsToUpdate
        /// keeps each type in it at most once.
        /// </summary>
        List<SocialType> socialsToUpdate;


        //PIXBOX
        //Pixbox - (pixel box)
        internal static bool UsingPixBox;
        /// <summary>
        /// Created only when PixBox is enabled. When it is null the update step is skipped.
        /// </summary>
        public PixBoxManager pixBoxManager;


        public static bool BlockSaveGameDuringAccountConflict = false;
        #endregion

        /// <summary>
        /// Static, so it returns the type given to the most recently constructed instance, or None
        /// if no instance has been built.
        /// </summary>
        public static SocialType GetThisGameSocial()
        {
            return ThisGameSocial;

        }
        // Use this for initialization
        public SocialManagerMain(bool DontForgetToCallInitialize, SocialType inGameSocial, bool UsePixBox, string PlatformSpecificCloudSaveFileName, bool _HasFriendsList = false)
        {
            // The order matters for cloud save. InitCloudSave does nothing unless OnCreate_Android
            // has already created the Play Services manager. The constructor also creates a new
            // static FacebookManager, replacing any that InitializeFacebookSDK built earlier.
            UsingPixBox = UsePixBox;
            HasFriendsList = _HasFriendsList;
            screenshotmanager = new ScreenShotManager();


            signinstate = SocialSignInStateAndeErrors.None;
            PlayerHasTriedToSigninAtLeastOnce = false;

            //setup sub systems:
            User = new UserData();
            Achievements = new SocialAchievements(User); //Acheivements are now with social
            signins = new SocialSignIn();
            socialsToUpdate = new List<SocialType>();
            sharemanager = new Sharemanager();
            socialplatformmanager = new SocialPlatformManager();
            pixManager = new SelvanexManager(this);

            

            ThisGameSocial = inGameSocial;

            if (UsePixBox)
            {
                pixBoxManager = new PixBoxManager();
            }


            // When no friends list is used, the static flags are not touched here and keep
            // whatever values they already had.
            if (HasFriendsList) 
            {
                NeedsToGetFriendCode = true;
                RetrieveNameOnStartup = true;
                WaitingToGetFriendsListOnLogin = true;
            }

           

            //Has to be here Becasue it most not be android/ios specific.
            InitCloudSave(PlatformSpecificCloudSaveFileName);
            facebookmanager = new FacebookManager();
        }


        /// <summary>
        /// Stores the bitmap for the next InitCloudSave call.
        /// </summary>
        public static void CloudSaveImage(Android.Graphics.Bitmap bitmap) 
        {
            saveBitmap = bitmap;
        }

        /// <summary>
        /// Does nothing when Google Play was not enabled in OnCreate_Android, because the cloud
        /// save manager is built on the Play Services client.
        /// </summary>
        public static void InitCloudSave(string saveFileName) 
        {
            if (playservicesmanager != null) 
            {
                BrasaVel.CloudSave.CloudSaveManager.Init(playservicesmanager.gpgsm, saveBitmap);
            }
        }

        #region InitShared
        /// <summary>
        /// Sets up the platform manager first, then the user's achievement entries, and finally
        /// marks Google Play for per-tick updates.
        /// </summary>
        public void InitializeGoogePlay(List<string> AchievemntIDs, List<string> LeaderBoards)
        {
            Achievements.InitializeGoogePlay(AchievemntIDs, LeaderBoards);
            User.SetUpAchievements(AchievemntIDs, SocialType.GooglePlayGames);
            SetSocialsToUpdate(SocialType.GooglePlayGames);

        }
        /// <summary>
        /// Only marks Steam for updates. Steam achievements are set up through
        /// Achievements.InitializeSteamAchievementsAndLeaderBoard under the SteamWorks type.
        /// </summary>
        public void InitializeSteam()
        {
            SetSocialsToUpdate(SocialType.Steam);
        }
        public void InitializeGameCenter( List<string> AchievemntIDs, List<string> LeaderBoards)
        {

            
            Achievements.InitializeGameCenter(AchievemntIDs, LeaderBoards);
            User.SetUpAchievements(AchievemntIDs, SocialType.GameCenter);
            SetSocialsToUpdate(SocialType.GameCenter);
        }


        public void InitializePS4UnityWrapper( List<string> AchievemntIDs, List<string> LeaderBoards)
        {

        }
        public void InitializeXboxOneUnityWrapper(List<string> AchievementIDs, List<string> LeaderBoards)
        {
          
        }
       
        #endregion

        #region InitAndroid
        /// <summary>
        /// Must run from the Android activity's creation. It creates the static managers that
        /// sign-in, cloud save and activity results depend on.
        /// </summary>
        public static void OnCreate_Android(Android.App.Activity _mainActivity, bool UseFacebook = true, bool UseGooglePlayGames = true)
        {
            if (UseFacebook)
            {
                SocialManagerMain.InitializeFacebookSDK(_mainActivity);   //do this for android only      

            }
            if (UseGooglePlayGames)
            {
                playservicesmanager = new PlayServicesManager(_mainActivity);    //for google play accessa
            }

        }
        /// <summary>
        /// Creates the Facebook manager only if it is missing, then initializes the SDK with the
        /// activity.
        /// </summary>
        static void InitializeFacebookSDK(Activity _mainActivity)
        {
            if (facebookmanager == null)
            {
                facebookmanager = new FacebookManager();
            }
            facebookmanager.InitializeFacebookSDK(_mainActivity); //Do not move
        }

        /// <summary>
        /// A cancelled save-games request marks cloud save as failed. The result is then forwarded
        /// to Facebook, with the result cast to int, and to Play Services, whatever the request
        /// code, so each can check for its own codes.
        /// </summary>
        public static void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {

            if (requestCode == GooglePlayServicesManager.googleApiSaveGamesCode)
            {
                if (resultCode == Result.Canceled) 
                {
                    BrasaVel.CloudSave.CloudSaveManager.cloudesavestate = BrasaVel.CloudSave.CloudSaveState.Saving_SaveFailed;
                }
            }

            if (facebookmanager != null)
            {
                facebookmanager.GetCallBackManager().OnActivityResult(requestCode, (int)resultCode, data);
            }
            if (playservicesmanager != null)
            {
                playservicesmanager.gpgsm.OnActivityResult(requestCode, resultCode, data);

            }

        }
        #endregion



        #region InitKartridge
        public void InitializeKartridge()
        {
           
        }
        #endregion

        #region STEAM
        public bool GetPlatformUIOverlayActive()
        {
            return false;
        }
        /// <summary>
        /// Reports false when no Steam manager exists, instead of dereferencing null.
        /// </summary>
        public bool GetSteamRemotePlayActive() 
        {
            if (steam_manager == null) 
            {
                return false;
            }
            return steam_manager.GetSteamRemotePlayActive();
        }

        public static bool GetDLCAvailable(uint AppID_DLC)
        {
            return false;
        }

        #endregion

    

        

        #region GetFriendsFromPlatform_CalledInSetUpOnly
        /// <summary>
        /// Passes this instance so the platform manager can call back into it.
        /// WasStartedSuccesfully reports whether the fetch began.
        /// </summary>
        public void GetFriendsFromSocialPlatform(List<SocialType> platformsToGet, out bool WasStartedSuccesfully)
        {
            socialplatformmanager.GetFriendsFromSocialPlatform(platformsToGet, this, out WasStartedSuccesfully);
        
        }

        #endregion
        public void GetEventsFromServer()
        {
            ServerQueryManager.TryTGetLatestEventsFromServer(User);
        }

        #region Achievements and Calls to Sub Classes of This, later refactor, for now this keeps the comm cleaner and if they need to interact (currenlty they dont but in case they need to be interact with on the way unlock and to update their progress and achievements to server and then report back to the client)

        /// <summary>
        /// Scans the whole list and appends only when the type is absent. For example, calling it
        /// twice with GameCenter leaves a single GameCenter entry.
        /// </summary>
        public void SetSocialsToUpdate(SocialType  socialtypetoupdate)
        {
            bool alreadyhas = false;
            for (int i = 0; i < socialsToUpdate.Count; i++)
            {
                if (socialsToUpdate[i] == socialtypetoupdate) 
                {
                    alreadyhas = true;
                }
            }

            if (!alreadyhas)
            {
                socialsToUpdate.Add(socialtypetoupdate);
            }

        }

        public bool HasThisSocialType(SocialType socialtype)
        {
            for (int i = 0; i < socialsToUpdate.Count; i++) 
            {
                if (socialsToUpdate[i] == socialtype) 
                {
                    return true;
                
                }
            
            }

            return false;
        }



        /// <summary>
        /// Asks the server only when the user has no local pair for this type, so an existing pair
        /// is never re-fetched here.
        /// </summary>
        public void TryToGetExisitingSocialFromServer(SocialType socialtype, string SelvanexUID)
        {
            bool HasThisSocial;
            SocialPair thispair = User.socialpaircontainer.GetThisSocialPair(socialtype, out HasThisSocial);
            if (!HasThisSocial)
            {
                User.TryToGetSocialFromServer(socialtype, SelvanexUID);
       
            }
           
        }

        public bool PlayerHasPreviouslySkippedThisSignIn(SocialType socialtype)
        {
            return User.PlayerHasPreviouslySkippedThisSignIn(socialtype);
        }

        #endregion
        /// <summary>
        /// Returns false for a type not registered through SetSocialsToUpdate, even if
        /// GetIsSignedIn would return true for it (SteamWorks always does).
        /// </summary>
        public bool IsSignedInToThisSOcialType(SocialType socialtype)
        {
            for (int i = 0; i < socialsToUpdate.Count; i++) 
            {
                if (socialsToUpdate[i] == socialtype) 
                {
                    return GetIsSignedIn(socialtype);
                
                }

            }

            return false;
        }

        #region TestFunctions

        /// <summary>
        /// Swaps the user for this instance only. SocialAchievements keeps the UserData it was
        /// constructed with.
        /// </summary>
        public void OverwriteUserForTest(UserData injecteduser) 
        {
            User = injecteduser;
        
        }
        #endregion
        public UserData GetUser()
        {
            return User;
        }

        internal static bool HasFriendsList;

        #region Leaderboards
        /// <summary>
        /// When this is complete user/my score will be updated.
        /// </summary>
        /// <param name="LeaderboardUID"></param>
        /// <param name="DidStartCall"></param>
        /// <param name="GetThieManyBeloAndAbove"></param>
        public void GetMyScoreFromServer(string LeaderboardUID, out bool DidStartCall, int GetThieManyBeloAndAbove = 0)
        {


            List<string> UIDstoGet = new List<string>();

            // Asks only for the local player's score, using the SelvanexDevelopment UID after
            // SocialTypes.PrependReturn has processed it.
            UserData localUser = GetUser();
            // Stays false without a SelvanexDevelopment pair, and in that case no request is made.
            DidStartCall = false;
            

            bool HasThisSocial;
            SocialPair pair = localUser.socialpaircontainer.GetThisSocialPair(SocialType.SelvanexDevelopment, out HasThisSocial);
            if (HasThisSocial)
            {
                string spUID = pair.UID;
                spUID = SocialTypes.PrependReturn(SocialType.SelvanexDevelopment, spUID);

                UIDstoGet.Add(spUID);

                // Within this class, true goes with lists of player UIDs and false with clan IDs.
                ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, true, GetThieManyBeloAndAbove);
                DidStartCall = true;
            }

        }

       


        /// <summary>
        /// The PIXID is sent as given, without the PrependReturn step used for the local player.
        /// </summary>
        public void GetThisScoreFromServer(string LeaderboardUID, string PIXID, int GetThieManyBeloAndAbove = 0)
        {
            List<string> UIDstoGet = new List<string>();
            UIDstoGet.Add(PIXID);

            ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, true, GetThieManyBeloAndAbove);
        }

        /// <summary>
        /// Collects one SelvanexUID per member of the party. If the party exists but is empty, the
        /// request still goes out with an empty list. If the party does not exist, nothing is sent.
        /// </summary>
        public void GetClanMembersIndivdualScoresFromServer(string LeaderboardUID, PartyType clantype)
        {
            bool gotparty;
            PartyList localclan = User.Partylists.GetThisParty(clantype, out gotparty);
            if (gotparty)
            {
                List<string> UIDstoGet = new List<string>();
                for (int i = 0; i < localclan.partypeople.Count; i++)
                {
                    UIDstoGet.Add(localclan.partypeople[i].SelvanexUID);
                }

                ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, true, 0);
            }

        }

        /// <summary>
        /// Sends the party's clan ID, not member IDs, so the server returns the clan's own score.
        /// </summary>
        public void GetClanScoresFromServer(string LeaderboardUID, PartyType clantype)
        {
            bool gotparty;
            PartyList localclan = User.Partylists.GetThisParty(clantype, out gotparty);
            if (gotparty)
            {

                List<string> UIDstoGet = new List<string>();
                UIDstoGet.Add(localclan.GetClanDescriptor().ClanID);

                ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, false, 0);
            }
        }

        /// <summary>
        /// Sends an empty UID list and passes GetThisRank as the last argument. The result is the
        /// entries around that rank, five above and below by default.
        /// </summary>
        public void GetScoresByRank(string LeaderboardUID, int GetThisRank, int GetThieManyBeloAndAbove = 5)
        {
            List<string> UIDstoGet = new List<string>();

            ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, true, GetThieManyBeloAndAbove, GetThisRank);

        }

        //for current post race calls
        public void GetMyClanScoreFromServer(string LeaderboardUID, UserData user, PartyType partyclan, int GetThieManyBeloAndAbove = 5)
        {
            // Reads the party from the user passed in, not from this instance's User.
            bool gotparty;
            PartyList localclan = user.Partylists.GetThisParty(partyclan, out gotparty);
            if (gotparty)
            {
                
                List<string> UIDstoGet = new List<string>();
                UIDstoGet.Add(localclan.GetClanDescriptor().ClanID);

                 ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, false, GetThieManyBeloAndAbove);
            }


        }


        //don't user user data
        public void GetClanScoreByRank(string LeaderboardUID, int TargetRank, int GetThieManyBeloAndAbove = 0)
        {
            // The clan version of a rank lookup: an empty ID list with the clan flag false.
            List<string> UIDstoGet = new List<string>();
            ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, false, GetThieManyBeloAndAbove, TargetRank);

        }
        public void GetClanScoreFromServer(string LeaderboardUID, string ClanUID, int GetThieManyBeloAndAbove = 5)
        {
            List<string> UIDstoGet = new List<string>();
            UIDstoGet.Add(ClanUID);

            ServerQueryManager.GetScoreFromLeaderBoard(LeaderboardUID, UIDstoGet, false, GetThieManyBeloAndAbove);
        }



        #endregion
        #region Sign On
        public SocialPair getThisSocialPair(SocialType socialtype, out bool HasThisSocial)
        {
            return User.GetThisSocialPair(socialtype, out HasThisSocial);
        }

        /// <summary>
        /// With no pair, a new sign-in starts unless ResignIn_OrFirstTryOnly is set and the player
        /// has tried this type before; the attempt is recorded first. With a pair, a re-sign-in
        /// starts unless Google Play or Facebook has been flagged not to retry. User.ResignIn runs
        /// in every case. Example: no Facebook pair, first-try-only, already tried: no sign-in
        /// starts.
        /// </summary>
        public void SignInTo(SocialType socialtype, bool ResignIn_OrFirstTryOnly = false)
        {
            bool exists = false;
            SocialPair pair = User.GetThisSocialPair(socialtype, out exists);

            if (!exists)
            {
                //first sign in chance
                if (ResignIn_OrFirstTryOnly)
                {
                    if (!User.GetPlayerHasTriedToSigninAtLeastOnce(socialtype))
                    {
                        PlayerHasTriedToSigninAtLeastOnce = true;
                        User.SetPlayerHasTriedToSignInAtLeastOnce(socialtype);
                        DoNewsignIn(socialtype);


                    }
                }
                else
                {
                    PlayerHasTriedToSigninAtLeastOnce = true;
                    User.SetPlayerHasTriedToSignInAtLeastOnce(socialtype);
                    DoNewsignIn(socialtype);

                }

            }
            else
            {
                // The flags that CheckSocialLogOut sets (Google Play) are checked here to skip
                // re-sign-in for Google Play and Facebook.
                bool skipResignIn = (socialtype == SocialType.GooglePlayGames && User.DoNotTryToResignInToThis[(int)SocialType.GooglePlayGames])
                    || (socialtype == SocialType.Facebook && User.DoNotTryToResignInToThis[(int)SocialType.Facebook]);

                if (!skipResignIn)
                {
                    ResignIn(socialtype);
                }
            }

            User.ResignIn(socialtype);


        }

        /// <summary>
        /// Handles only Game Center, Google Play and Facebook; other types start nothing. It relies
        /// on the matching static manager already existing. Game Center calls SignIn before its
        /// flags are set, while the other two set their flag first.
        /// </summary>
        private void DoNewsignIn(SocialType socialtype)
        {

            switch (socialtype)
            {
                case SocialType.GameCenter:
                    iOS_gamecentermanager.SignIn();
                    signinstate = SocialSignInStateAndeErrors.SigningIn;
                    signins.SigningInToGameCenter_TempVariable = true;
                    break;
                case SocialType.GooglePlayGames:
                    signins.SigningInToGooglePlayCenter_TempVariable = true;
                    playservicesmanager.SignIn();
                    break;
                case SocialType.Facebook:

                    signins.SigningInTofacebook_TempVariable = true;
                    facebookmanager.SignIn();
                    break;

            

            }

        }
        /// <summary>
        /// Runs the same steps as DoNewsignIn for the same three platforms.
        /// </summary>
        private void ResignIn(SocialType socialtype)
        {

            switch (socialtype)
            {
                case SocialType.GameCenter:
                    iOS_gamecentermanager.SignIn();
                    signinstate = SocialSignInStateAndeErrors.SigningIn;
                    signins.SigningInToGameCenter_TempVariable = true;
                    break;
                case SocialType.GooglePlayGames:
                    signins.SigningInToGooglePlayCenter_TempVariable = true;
                    playservicesmanager.SignIn();
                    break;
                case SocialType.Facebook:

                    signins.SigningInTofacebook_TempVariable = true;
                    facebookmanager.SignIn();
                    break;



            }

        }

        /// <summary>
        /// Only Facebook is signed out. The Google Play case and every other type do nothing.
        /// </summary>
        public void SignOut(SocialType socialtype)
        {

            switch (socialtype)
            {
              
                case SocialType.Facebook:
                    facebookmanager.SignOut();
                    break;
                case SocialType.GooglePlayGames:
                    break;

            }

        }

        
        /// <summary>
        /// SteamWorks always counts as signed in, and SelvanexDevelopment means connected to the
        /// server. The Facebook permission value is fixed at true, so Facebook's answer equals the
        /// manager's IsSignedIn. Game Center and Google Play need their static managers to exist.
        /// </summary>
        public bool GetIsSignedIn(SocialType socialtype)
        {

            switch (socialtype)
            {
                case SocialType.GameCenter:

                    return iOS_gamecentermanager.GetIsAuthenticated();

                case SocialType.GooglePlayGames:

                    return playservicesmanager.IsSignedIn();
                case SocialType.Facebook:

                    bool HasUserRelatedPermissions = true;
                    return facebookmanager.IsSignedIn() && HasUserRelatedPermissions;

                case SocialType.SteamWorks:

                    return true;
                #region server
                case SocialType.SelvanexDevelopment:

                    return SpringCommManager.Singleton.ConnectedToServer; 
                    #endregion
                default:
                    return false;
            }


        }

       


        #endregion
        #region DeviceLookups
        /// <summary>
        /// Returns GooglePlayGames on Android and None on any other platform.
        /// </summary>
        public static SocialType GetBestSocialTypeForThisPlatform()
        {
        
            SocialType TypeToReturn = SocialType.None;

            if (GalvoVio.Flags.PlatformIsAndroid)
            {
                TypeToReturn = SocialType.GooglePlayGames;
               
            }

            return TypeToReturn;
        }
        #endregion

        #region Update
        /// <summary>
        /// Must be called every tick. Sharing runs before sign-in so it can react to sign-in
        /// changes in the same tick.
        /// </summary>
        public void UpdateSocialManager()
        {            

            //update managers
            sharemanager.UpdateShareManager(screenshotmanager); //has to go first, so when you update signin for google youtube this can do actions accordingly
            // The sign-in update can report platforms to add, through the out list, and can set
            // the pending sub-account flag through the ref parameter.
            signins.UpatdeSocialSignIn(User,ref signinstate, out SetTheseSocialsToUpdate, ref User.HasSubAccountToRegisterOnServer);

            //update what to update based off streats
            if (SetTheseSocialsToUpdate != null) 
            {
                for(int i = 0; i < SetTheseSocialsToUpdate.Count; i++)
                {
                    SetSocialsToUpdate(SetTheseSocialsToUpdate[i]);
                }
                SetTheseSocialsToUpdate = null;
            }

            //this was for testing, to handle scrubbing parties, keep or remove.  By adding to ticksocial, with flag already set, add ahndling here.
            if (Flags.ScribPartiesNow)
            {
                Flags.ScribPartiesNow = false;
                User.ScrubAllParties();
            }




            // Replies to the server requests wait in the pump until the game's thread runs them.
            SpringCommManager.Singleton.PumpMGR().PumpAndDump();

            // Server steps run only while connected and while no other server request is in
            // flight, so startup requests go out one at a time.
            if (SpringCommManager.Singleton.ConnectedToServer) //new line 7_5_17 - 1.411
            {

                if (!ServerQueryManager.IsRunningServerRequest)
                {
                   

                    // Registering sub-accounts comes first. If GetSocialsNotRegisteredOnServer
                    // returns an empty list, the flag is cleared so the startup chain below can
                    // run from the next tick.
                    if (User.HasSubAccountToRegisterOnServer)
                    {
                        //heres where realtime requests are made onn startup
                        List<SocialType> socialsnottoregister = User.GetSocialsNotRegisteredOnServer(ref User.HasSubAccountToRegisterOnServer);
                        if (socialsnottoregister.Count > 0)
                        {
                            pixManager.RegisterNewSubAccount(socialsnottoregister, User, ThisGameSocial);
                        }
                        else
                        {
                            User.HasSubAccountToRegisterOnServer = false;
                        }
                    }
                    else
                    {
                        #region Retrieve User Name - Only at Game's Start
                        // The else-if chain runs at most one step per tick, in this priority
                        // order. Each step waits for a SelvanexDevelopment pair, so a step whose
                        // flag stays set is retried on later ticks.
                        if (RetrieveNameOnStartup)
                        {
                           
                                bool HasThisSocial;
                                SocialPair thispair = User.GetThisSocialPair(SocialType.SelvanexDevelopment, out HasThisSocial);

                                if (HasThisSocial)
                                {
                                    RetrieveNameOnStartup = false; //new part of flow w new version - 9, we only retrieve name, we didn't have a new one to retrieve after upload.
                                    User.GetMyDisplayNameFromServer(); //in this version (8), we trade display name for truename for sure.

                                }
                            
                        }
                        #endregion
                          
                        #region Try to Update Display Name (when user names are null)
                        else if (!User.socialpaircontainer.DisplayNameHasBeenUploadedToServer && HasFriendsList)
                        {
                                bool HasThisSocial;
                                SocialPair thispair = User.GetThisSocialPair(SocialType.SelvanexDevelopment, out HasThisSocial);
                                if (HasThisSocial)
                                {

                                  // Uploads only a non-empty primary name. The uploaded flag is
                                  // set before the request, so this step does not send it again.
                                  string NameToUse = User.socialpaircontainer.PrimaryDisplayName;
                                    if (NameToUse != null && NameToUse.Length > 0)
                                    {
                                        User.socialpaircontainer.DisplayNameHasBeenUploadedToServer = true;
                                        ServerQueryManager.TryToUpdateDisplayName(NameToUse, thispair.UID);
                                    }

                                }
                        }
                        #endregion

                        #region Get Own Friend Code - Utilize this part of server manager flow on start - when user opens friend code page.  (we dont want to return all nulls by accident)
                        else if (NeedsToGetFriendCode)
                        {
                            //if we already have one locally update db (steam id or otherwise) needs to be handled
                            bool HasCodeAlready;
                            // A locally stored friend code clears the flag without a server call.
                            SocialPair PDpair = User.GetThisSocialPair(SocialType.FriendCode, out HasCodeAlready);
                            if(HasCodeAlready)
                            {
                                NeedsToGetFriendCode = false;
                            }
                            else
                            {
                                

                                bool HasThisSocial;
                                SocialPair thispair = User.GetThisSocialPair(SocialType.SelvanexDevelopment, out HasThisSocial);
                                if (HasThisSocial)
                                {
                                    ServerQueryManager.GetOwnFriendCode(User, false);
                                    NeedsToGetFriendCode = false;
                                }

                            }
                        }
                        #endregion

                        #region Get Friend's List from server
                        else if (WaitingToGetFriendsListOnLogin)
                        {

                            bool HasThisSocial;
                            SocialPair thispair = User.GetThisSocialPair(SocialType.SelvanexDevelopment, out HasThisSocial);
                            if (HasThisSocial)
                            {
                                //do this logic in get friends list
                                User.GetFriendsList();
                                WaitingToGetFriendsListOnLogin = false;

                            }

                        }
                        #endregion

                        #region AccountConflict Data Refresh
                        //lets call this last for now, it's icing
                        else if (AccountConflictStatus.AccountNeedsToRefreshData)
                        {
                            // Reached only after every earlier startup flag is clear and no
                            // sub-account is pending.
                            AccountConflictStatus.RefreshData(User); //may need to limit this again depending on its set up

                        }
                        #endregion

                    }

                    // Runs on every connected, idle tick, whichever branch of the chain ran.
                    ServerQuery.GhostedPixIdHandler.HandleGhostedPixId(User);
                }
            }


            if (pixBoxManager != null)
            {
                pixBoxManager.UpdatePixBoxManager(User);
            }



            //update achievements and leaderboards and cloud save

            Achievements.UpdateSocialAchievements(socialsToUpdate);
            // Achievements are updated before cloud save. ServerQueryManager.UpdateServerQuerys
            // runs last on every tick, even when offline.
            BrasaVel.CloudSave.CloudSaveManager.UpdateCloudSaveManager();

            //after achievement manager updates.

          



            ServerQueryManager.UpdateServerQuerys(User);



        }
        #endregion

        #region Draw
        public void UpdateAfterBaseDraw(GraphicsDevice graphics)
        {
            // Has to run after the game's base draw, so that the screenshot manager can work with
            // the finished frame on the graphics device.
            screenshotmanager.UpdatescreenshotstatusAfterBaseDraw(graphics); //might have to move opperations from first line here
        }
        #endregion

        #region Save and Load (Append and Reconstitute)

        /// <summary>
        /// CheckSocialLogOut runs first so that a Google Play logout is stored with this save. The
        /// write order must match LoadSocialManager exactly: version, tried flag, socials, V1, V2,
        /// V4 to V7, V9, V10, then the gated V11, V12 and V16. There are no V3 or V8 blocks.
        /// </summary>
        public void SaveSocialManager(GalvoVio.Writer writer)
        {
            CheckSocialLogOut(User);

            
            //this must be the first save item, becasue the version numbers are used to load  
            writer.WriteInt("s", VersionNumber);
            writer.WriteBool("s", PlayerHasTriedToSigninAtLeastOnce);

            User.SaveSocials(writer);
            User.SaveV1(writer);
            User.SaveV2(writer); //does not support sub-accounts at v2
            User.SaveV4(writer); //v4 - added email list
            User.SaveV5(writer); //vo.737, 7 weeks and 1 day after v3.1 (new sub-account person wishes it had been done at time of version 3/3.1)
            User.SaveV6(writer);
            User.SaveV7(writer);
            User.SaveV9(writer);
            User.SaveV10(writer);

            if (VersionNumber >= 11)
            { //postv11 - now do this after ALL above it. 
                User.SaveV11(writer);

            }

            if (VersionNumber >= 12)
            {
                User.SaveV12(writer);
            }


            //v16 gets promo code, includes inverse burst state (cheaings inverted)
            if (VersionNumber >= 16)
            {
                User.SaveV16(writer);
            }

        }

        /// <summary>
        /// Sets the Google Play no-retry flag only when a Google Play pair exists and Play Services
        /// reports a logout or refusal. It only ever sets the flag; it never clears it.
        /// </summary>
        private void CheckSocialLogOut(UserData User)
        {
            if (playservicesmanager != null) 
            {
                if (!User.DoNotTryToResignInToThis[(int)SocialType.GooglePlayGames]) 
                {
                    bool HasGooglePlayCenter;
                    SocialPair pair = User.socialpaircontainer.GetThisSocialPair(SocialType.GooglePlayGames, out HasGooglePlayCenter);
                    if (HasGooglePlayCenter)
                    {
                        if (playservicesmanager.LoggedOutOrRefusedLogin)
                        {
                            User.DoNotTryToResignInToThis[(int)SocialType.GooglePlayGames] = true;
                        
                        }
                    }
                
                }
            
            
            }



        
        }

        /// <summary>
        /// The binary form of the save above, with the same field order, which the binary
        /// LoadSocialManager relies on.
        /// </summary>
        public void SaveSocialManager(BinaryWriter binarywriter)
        {
         
            CheckSocialLogOut(User);
            binarywriter.Write(VersionNumber);
            binarywriter.Write(PlayerHasTriedToSigninAtLeastOnce);
            User.SaveSocials(binarywriter);
            User.SaveV1(binarywriter);
            User.SaveV2(binarywriter); //does not support sub-accounts at v2
            User.SaveV4(binarywriter); //v4 - added email list
            User.SaveV5(binarywriter); //vo.737, 7 weeks and 1 day after v3.1 (new sub-account person wishes it had been done at time of version 3/3.1)
            User.SaveV6(binarywriter); //v6
            User.SaveV7(binarywriter);

            User.SaveV9(binarywriter);
            User.SaveV10(binarywriter);

            if (VersionNumber >= 11)
            { //postv11 - now do this after ALL above it. 
                User.SaveV11(binarywriter);

            }

            if (VersionNumber >= 12) 
            {
                User.SaveV12(binarywriter);
            }


            //v16 gets promo code, includes inverse burst state (cheaings inverted)
            if (VersionNumber >= 16)
            {
                User.SaveV16(binarywriter);
            }


         
        }

        public void LoadSocialManager(GalvoVio.Reader reader, bool IsCloudSaveComparrisonLoad)
        {


            // Stays 0 if the read does not assign it. Then only LoadSocials runs and a fresh promo
            // code container is created.
            int VersionNumberFromLoad = 0; //default at 1 in case of a mis-read - maybe call it 0 anyway? (changed)
            reader.ReadInt("s", ref VersionNumberFromLoad);
            reader.ReadBool("s", ref PlayerHasTriedToSigninAtLeastOnce);



            User.LoadSocials(reader, VersionNumberFromLoad, IsCloudSaveComparrisonLoad);
            // Each block is read only when the saved version is past the block's predecessor.
            // Example: a version 7 save reads socials, V1, V2, V4, V5, V6 and V7, then skips V9
            // onward and gets a new promo code container.
            if (VersionNumberFromLoad > 0)
            {
                User.LoadV1(reader, VersionNumberFromLoad);
            }
            if (VersionNumberFromLoad > 1)
            {
                User.LoadV2(reader, VersionNumberFromLoad);

            }
            if (VersionNumberFromLoad > 3)
            {
                User.LoadV4(reader, VersionNumberFromLoad);

            }
            if (VersionNumberFromLoad > 4)
            {
                User.LoadV5(reader, VersionNumberFromLoad);
            }
            if (VersionNumberFromLoad > 5)
            {
                User.LoadV6(reader);
            }
            if (VersionNumberFromLoad > 6)
            {
                User.LoadV7(reader, VersionNumberFromLoad);
            }

            //no 8

            if (VersionNumberFromLoad > 8)
            {
                User.LoadV9(reader);
            }
            if (VersionNumberFromLoad > 9)
            {
                User.LoadV10(reader);
            }



            //same stuff here for v9
            //this is a future load with past data, by version compare, we need to add a SP key with this game data and the selvanex uid 
            if (VersionNumberFromLoad > 10)
            {
                User.LoadV11(reader);
            }

            if (VersionNumberFromLoad > 11) 
            {
                User.LoadV12(reader);
            }

           

            if (VersionNumberFromLoad > 15)
            {
                User.LoadV16(reader);
            }
            else 
            {
                User.promocodecontainer = new BrasaVel.User.PromoCodes.PromoCodeContainer();
            }
            // Runs after every block has been read, because it depends on the loaded pairs and
            // parties.
            OnSocialManagerLoad(VersionNumberFromLoad);


        }

        /// <summary>
        /// Registers every loaded social for updates. It clears RetrieveNameOnStartup when the name
        /// was already uploaded, and clears the friends-list wait when a SelvanexDevelopment party
        /// exists. Saves older than version 8 force a display name upload. Finally, parties are
        /// validated against the connected players.
        /// </summary>
        private void OnSocialManagerLoad(int VersionNumberFromLoad) 
        {
            List<SocialType> availablesocials = User.socialpaircontainer.GetAllAvaialbleSocials();


            for (int i = 0; i < availablesocials.Count; i++) 
            {
                SetSocialsToUpdate(availablesocials[i]);
            
            }


            if (User.socialpaircontainer.DisplayNameHasBeenUploadedToServer)
            {
                RetrieveNameOnStartup = false;
            }

            bool HasPD;
            User.Partylists.GetThisParty(PartyType.SelvanexDevelopment, out HasPD);
            if (HasPD)
            {
                WaitingToGetFriendsListOnLogin = false;
            }

            if (VersionNumberFromLoad < 8)
            {
                ForceDIsplayNameCheck.ForceUploadDisplayName(User);
            }

            //this was to validate all the data
            User.Partylists.VallidateAllPartiesOnLoad(User.connectedPlayers);

        }

        /// <summary>
        /// The binary form of the load above. ReadInt32 and ReadBoolean throw at the end of the
        /// stream, so a truncated file fails before any user block is read.
        /// </summary>
        public void LoadSocialManager(BinaryReader binaryreader, bool IsCloudSaveComparrisonLoad)
        {
            int VersionNumberFromLoad = 0; //default at 1 in case of a mis-read - maybe call it 0 anyway? (changed)

            VersionNumberFromLoad = binaryreader.ReadInt32();


            PlayerHasTriedToSigninAtLeastOnce = binaryreader.ReadBoolean();
            User.LoadSocials(binaryreader, VersionNumberFromLoad, IsCloudSaveComparrisonLoad);
            if (VersionNumberFromLoad > 0)
            {
                User.LoadV1(binaryreader, VersionNumberFromLoad);
            }
            if (VersionNumberFromLoad > 1)
            {
                User.LoadV2(binaryreader,VersionNumberFromLoad);
           
            }
            if (VersionNumberFromLoad > 3)
            {
                User.LoadV4(binaryreader, VersionNumberFromLoad);

            }
            if (VersionNumberFromLoad > 4)
            {
                User.LoadV5(binaryreader,VersionNumberFromLoad);
            }
            if (VersionNumberFromLoad > 5)
            {
                User.LoadV6(binaryreader);
            }
            if (VersionNumberFromLoad > 6)
            {
                User.LoadV7(binaryreader, VersionNumberFromLoad);
            }

            //no 8

            if (VersionNumberFromLoad > 8)
            {
                User.LoadV9(binaryreader);
            }
            if (VersionNumberFromLoad > 9)
            {
                User.LoadV10(binaryreader);
            }



            //same stuff here for v9
            //this is a future load with past data, by version compare, we need to add a SP key with this game data and the selvanex uid 
            if (VersionNumberFromLoad > 10)
            {
                User.LoadV11(binaryreader);
            }

            if (VersionNumberFromLoad > 11)
            {
                User.LoadV12(binaryreader);
            }



            if (VersionNumberFromLoad > 15)
            {
                User.LoadV16(binaryreader);
            }
            else
            {
                User.promocodecontainer = new BrasaVel.User.PromoCodes.PromoCodeContainer();
            }


            OnSocialManagerLoad(VersionNumberFromLoad);
        }
        #endregion

        #region Sharing
        public void TakeScreenShotAndShare(ShareTarget sharetarget)
        {
            // The share manager carries out the screenshot and share request during its later
            // updates.
            sharemanager.takeScreenShotNowAndShare(sharetarget);
        }
        #endregion

       



      

        #region Competition Options
        //implementation change - no more of the kind of of the read functiosn that used to be hanlded here to read the iterrupt state o be passed lated if playe raised meanu to get that type of information



        //legacy code for retrieveing list out of web platform - but does not need to exceptions for to do that post sub-platform
        public List<SocialPair> GetFriendsFromAllSignedInAccounts_PlatformCallNotFriendsList_Deprecated(SocialManager_SocialType_Deprecate JustGetThisSocialType = SocialManager_SocialType_Deprecate.None, bool AddAllToFreindsList = false)
        //if None, get all, else get just one
        {
            return BrasaVel.Friends.PlatformFreindsGetter.GetFriendsFromAllSignedInAccounts_PlatformCallNotFriendsList_Deprecated(JustGetThisSocialType); //old
        }

        #endregion
        #region Facebook
        /// <summary>
        /// Acts only on Facebook; any other value does nothing.
        /// </summary>
        public void SignOutOf(SocialManager_SocialType_Deprecate social)
        {
            if (social == SocialManager_SocialType_Deprecate.Facebook)
            {
                SocialManagerMain.facebookmanager.SignOut();
            }
        }

        public FacebookUser GetUserInfo()
        {
            // Depends on the static Facebook manager having been created by the constructor or by
            // InitializeFacebookSDK.
            return facebookmanager.GetUserInfo();
        }
        #endregion
    }


}
