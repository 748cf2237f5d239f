/*
 * Declares the callback signatures the manager holds as public fields: connection outcomes, where
 * only the connected one passes the player's ID and display name, and the closing of the
 * achievements and leaderboards screens.
 */
using System;
using Android.Gms.Common.Apis;
using Android.OS;

namespace GooglePlayServices
{
    public static class GooglePlayServicesDelegates
    {
        //Delegate callbacks
        public delegate void OnConnected(string _playerID, string _playerDisplayName);
        public delegate void OnConnectionFailed();
        public delegate void OnConnectionSuspended();
        public delegate void OnDisconnected();
        public delegate void OnDoneShowingAchievements();
        public delegate void OnDoneShowingLeaderboards();

    }
}
