// Stand-in for Google Play Games services (Android.Gms.Games): every call needs a connected client and throws without one,
// as the SDK does; once a test has signed a player in, the servers answer as to a device that is offline.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Games.Snapshot;

namespace Android.Gms.Games
{
    /// <summary>
    /// Every GamesClass call runs Offline before doing anything else, so a client that is not
    /// connected throws before any work is done. Each pending result wraps the same network-error
    /// answer, and unlock requests are the one thing kept.
    /// </summary>
    public interface IPlayer
    {
        string PlayerId { get; }
        string DisplayName { get; }
    }

    public interface IPlayersLoadPlayersResult
    {
        Status Status { get; }
        IEnumerable<IPlayer> Players { get; }
    }

    public static class GamesStatusCodes
    {
        public const int StatusOk = 0;
        public const int StatusNetworkErrorNoData = 4;
        public const int StatusSnapshotNotFound = 4000;
        public const int StatusSnapshotConflict = 4004;
    }

    public static class GamesActivityResultCodes
    {
        public const int ResultSignOut = 10001;
    }

    public static class GamesClass
    {
        public static readonly Api API = new Api();
        public static readonly Scope ScopeGames = new Scope();

        private static PendingResult Offline(GoogleApiClient client)
        {
            if (!client.IsConnected)
            {
                throw new InvalidOperationException("GoogleApiClient is not connected yet.");
            }
            return new PendingResult(new OfflineResult());
        }

        public static class Players
        {
            public static IPlayer GetCurrentPlayer(GoogleApiClient client)
            {
                Offline(client);
                return GoogleApiClient.SignedInPlayer;
            }

            public static PendingResult LoadConnectedPlayers(GoogleApiClient client, bool forceReload) { return Offline(client); }
        }

        public static class Events
        {
            public static PendingResult Load(GoogleApiClient client, bool forceReload) { return Offline(client); }
            public static void Increment(GoogleApiClient client, string eventId, int incrementAmount) { Offline(client); }
        }

        public static class Leaderboards
        {
            /// <summary>
            /// The leaderboard id and score are dropped once the client is checked; the SDK would
            /// send the score to the leaderboard.
            /// </summary>
            public static void SubmitScore(GoogleApiClient client, string leaderboardId, long score) { Offline(client); }

            /// <summary>
            /// An empty Intent comes back here, so starting it opens nothing, unlike the SDK, whose
            /// intent opens its leaderboard screen.
            /// </summary>
            public static Intent GetLeaderboardIntent(GoogleApiClient client, string leaderboardId)
            {
                Offline(client);
                return new Intent();
            }
        }

        public static class Achievements
        {
            /// <summary>
            /// The ids of the achievements asked to unlock while a player was signed in; as the device is offline,
            /// the servers answer each with a network error.
            /// </summary>
            public static readonly List<string> UnlockRequests = new List<string>();

            public static PendingResult UnlockImmediate(GoogleApiClient client, string id)
            {
                PendingResult result = Offline(client);
                UnlockRequests.Add(id);
                return result;
            }

            public static Intent GetAchievementsIntent(GoogleApiClient client)
            {
                Offline(client);
                return new Intent();
            }
        }

        public static class Snapshots
        {
            public static Intent GetSelectSnapshotIntent(GoogleApiClient client, string title, bool allowAddButton, bool allowDelete, int maxSnapshots)
            {
                Offline(client);
                return new Intent();
            }

            public static PendingResult Open(GoogleApiClient client, string fileName, bool createIfNotFound) { return Offline(client); }
            public static PendingResult Open(GoogleApiClient client, string fileName, bool createIfNotFound, int conflictPolicy) { return Offline(client); }
            public static PendingResult CommitAndClose(GoogleApiClient client, ISnapshot snapshot, ISnapshotMetadataChange metadataChange) { return Offline(client); }
            public static void DiscardAndClose(GoogleApiClient client, ISnapshot snapshot) { Offline(client); }
            public static PendingResult ResolveConflict(GoogleApiClient client, string conflictId, ISnapshot snapshot) { return Offline(client); }
        }

        // What the servers answer a device that is offline: a network error and no data.
        private class OfflineResult : Java.Lang.Object, IPlayersLoadPlayersResult, ISnapshotsOpenSnapshotResult, ISnapshotsCommitSnapshotResult
        {
            public Status Status { get { return new Status(GamesStatusCodes.StatusNetworkErrorNoData); } }
            public IEnumerable<IPlayer> Players { get { return new List<IPlayer>(); } }
            public ISnapshot Snapshot { get { return null; } }
            public string ConflictId { get { return null; } }
            public ISnapshot ConflictingSnapshot { get { return null; } }
        }
    }
}
