/*
 * Wraps a Google Play Games services manager for sign-in, achievements, leaderboards and friend
 * lists, and records the latest known state in static fields. The constructor builds the inner
 * manager from the activity and hooks its connection events to static handlers, which update
 * lastKnownSignInStatus or write a console line. Most calls that need a session check IsSignedIn
 * first. Achievement submission instead requests a reconnect and then submits in the same call,
 * and a friend lookup starts a connect and fails at once when not connected. Friends arrive later
 * through GotFriendsCallback, which passes them to the callback saved by GetFriends.
 */
using System;
using System.Collections.Generic;
using Android.Support.V4.App;
using GooglePlayServices;
using BrasaVel.GameCenter;
using BrasaVel.SocialPlatforms;
using Spring.Comms;

namespace BrasaVel.PlayServices
{
    class PlayServicesManager
    {      
        /// <summary>
        /// These static status fields are shared by every instance; only the sign-in and
        /// score-submission statuses are written in this class.
        /// </summary>
        public static SignInStatusKind lastKnownSignInStatus;
        public static ShowAchievementsStatusKind lastKnownShowAchievementsStatus;
        public static ShowLeaderboardsStatusKind lastKnownShowLeaderboardsStatus;
        public static SubmittingScoreStatusKind lastKnownSubmittingScoreStatus;
        public static SubmittingScoreChainedStatusKind lastKnownSubmittingScoreChainedStatus;
        public static SubmittingAchievementStatusKind lastKnownSubmittingAchievementStatus;
        public static SubmittingAchievementChainedStatusKind lastKnownSubmittingAchievementChainedStatus;

        public GooglePlayServicesManager gpgsm;

        private static void GPGS_OnConnected(string _playerID, string _playerDisplayName)
        {
            lastKnownSignInStatus = SignInStatusKind.SIGN_IN_SUCCEEDED;
        }

        private static void GPGS_OnConnectionFailed()
        {
            lastKnownSignInStatus = SignInStatusKind.SIGN_IN_FAILED;
        }

        private static void GPGS_OnConnectionSuspended()
        {
            System.Console.WriteLine("GPGS_OnConnectionSuspended");
        }

        private static void GPGS_OnDisconnected()
        {
            System.Console.WriteLine("GPGS_OnDisconnected");
            lastKnownSignInStatus = SignInStatusKind.SIGN_IN_FAILED;
        }

        private static void GPGS_OnDoneShowingAchievements()
        {
            System.Console.WriteLine("GPGS_OnDoneShowingAchievements");
        }

        private static void GPGS_OnDoneShowingLeaderboards()
        {
            System.Console.WriteLine("GPGS_OnDoneShowingLeaderboards");
        }

        public PlayServicesManager(Android.App.Activity _mainActivity)
        {
            gpgsm = new GooglePlayServicesManager(_mainActivity);

            gpgsm.onConnected                 += GPGS_OnConnected;
            gpgsm.onConnectionFailed          += GPGS_OnConnectionFailed;
            // Assigned with = rather than +=, so it replaces any handler already on
            // onConnectionSuspended instead of adding to it.
            gpgsm.onConnectionSuspended       = GPGS_OnConnectionSuspended;
            gpgsm.onDisconnected              += GPGS_OnDisconnected;
            gpgsm.onDoneShowingAchievements   += GPGS_OnDoneShowingAchievements;
            gpgsm.onDoneShowingLeaderboards   += GPGS_OnDoneShowingLeaderboards;

        }
        
        public bool LoggedOutOrRefusedLogin
        {
            get
            {
                return gpgsm.LoggedOutOrRefusedLogin;
            }
        }

        public void SignIn()
        {
            // Set before Connect, so the status reads SIGNING_IN until the connected or failed
            // handler overwrites it.
            lastKnownSignInStatus = SignInStatusKind.SIGNING_IN;
            gpgsm.Connect();
        }

        public bool IsSignedIn()
        {
            return gpgsm.IsConnected;
        }

        public bool ShowAchievements()
        {
            if (IsSignedIn())
            {
                gpgsm.ShowAchievements();
                return true;
            }
            else
            {              
                return false;
            }
        }

        public void SubmitAchievementChained(List<BrasaVel.GameCenter.AchievementSubmissionData> _orderedData)
        {
            // Asks for a reconnect when signed out; the submissions below run in the same call
            // whatever the outcome.
            if (!IsSignedIn() && gpgsm != null) 
            { 
                gpgsm.Reconnect();
            }
            

                if (_orderedData != null && gpgsm != null)
                {
                    foreach (BrasaVel.GameCenter.AchievementSubmissionData aAchievement in _orderedData)
                    {
                        // Only achievements reported at 100 or more are submitted, as unlocks by
                        // identifier; partial progress such as 50 is skipped.
                        if (aAchievement.value >= 100.0f)
                        {
                            gpgsm.SubmitAchievement(aAchievement.identifier);
                        }
                    }
                }

           
        }

        public bool ShowLeaderboard(string id)
        {
            if (IsSignedIn())
            {
                    gpgsm.ShowLeaderboards(id);                
                return true;
            }
            else
            {
                return false;
            }
        }

        public void SubmitScore(string id, int value)
        {
            if (IsSignedIn() && gpgsm != null)
            {
                    // The int score is widened to long for the leaderboard call.
                    gpgsm.SubmitLeaderboardScore(id, (long)value);                

                // Marked as succeeded as soon as the call returns, not from any reply.
                lastKnownSubmittingScoreStatus = SubmittingScoreStatusKind.SUBMITTING_SCORE_SUCCEEDED;
            }
        }

        public void SignOut()
        {
            gpgsm.Disconnect();
        }

        /// <summary>
        /// Returns null rather than throwing when not connected; GetPlayerName follows the same
        /// rule.
        /// </summary>
        public string GetPlayerUID()
        {
            if (gpgsm.IsConnected)
            {
                return gpgsm.GetPlayerID();
            }            
            return null;
        }


        public string GetPlayerName()
        {
            if (gpgsm.IsConnected)
            {
                return gpgsm.GetPlayerName();
            }

            return null;
        }
        /// <summary>
        /// Holds the callback of the latest GetFriends call; a second call before the reply
        /// replaces it, so only the latest caller is told.
        /// </summary>
        SocialPlatformManager.Del_GotListOfPlayersFromSocialPlatform delegateCallback;
        public void GetFriends(SocialPlatformManager.Del_GotListOfPlayersFromSocialPlatform callback)
        {            
            // When not connected, a connect is started and the caller gets null with UnknownError
            // straight away, so the caller must ask again later.
            if (!gpgsm.IsConnected)
            {
                gpgsm.Connect();               
                callback(null, ServerCommunicationErrorType.UnknownError);
                return;
            }

            delegateCallback = callback;
            gpgsm.LoadConnectedPlayers(GotFriendsCallback);
        }

        void GotFriendsCallback(List<string> ids, List<string> names)
        {            
            List<SocialPair> retpairs = new List<SocialPair>();
            // Pairs ids and names by index, so names needs at least as many entries as ids; the
            // fourth SocialPair argument is always empty.
            for (int i = 0; i < ids.Count; i++)
            {
                SocialPair sp = new SocialPair(SocialType.GooglePlay, ids[i], names[i], "");
                retpairs.Add(sp);
            }           
            delegateCallback(retpairs, ServerCommunicationErrorType.SUCCESS);
        }
    }
}
