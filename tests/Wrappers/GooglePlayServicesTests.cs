/*
 * Tests GooglePlayServicesManager's connection, sign-in and snapshot state against a
 * GoogleApiClient whose static SignedInPlayer decides whether Connect succeeds. Each test builds a
 * manager over a new Activity and drives it through Connect, OnActivityResult or the snapshot
 * calls. It then checks which delegates fired and which flags were set. Tests that set
 * SignedInPlayer clear it in finally, so that later tests start with nobody signed in.
 */
using Android.App;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using GooglePlayServices;
using Xunit;

namespace Tests.Wrappers
{
    // GooglePlayServicesManager.instance and the stand-in's signed-in player are static, so these run one at a time.
    [Collection("GooglePlayServices")]
    public class GooglePlayServicesTests
    {
        /// <summary>
        /// A fixed id and name, which the connected delegate receives and joins as "player-1 Ana".
        /// </summary>
        class Player : IPlayer
        {
            public string PlayerId { get { return "player-1"; } }
            public string DisplayName { get { return "Ana"; } }
        }

        [Fact]
        public void ConnectWithNobodySignedInEndsInTheFailureDelegate()
        {
            GooglePlayServicesManager manager = new GooglePlayServicesManager(new Activity());
            bool failed = false;
            // Connect reports its failure through this delegate, within the Connect call itself,
            // so the assertion can follow at once.
            manager.onConnectionFailed += () => failed = true;

            manager.Connect();

            Assert.True(failed);
            Assert.False(manager.IsConnected);
        }

        [Fact]
        public void LoggedOutOrRefusedLoginFollowsRefusalConnectionAndSignOut()
        {
            GooglePlayServicesManager manager = new GooglePlayServicesManager(new Activity());

            // A cancelled result for the connection request code counts as a refused login.
            manager.OnActivityResult(GooglePlayServicesManager.googleApiConnectionCode, Result.Canceled, null);
            Assert.True(manager.LoggedOutOrRefusedLogin);

            GoogleApiClient.SignedInPlayer = new Player();
            try
            {
                string connectedAs = null;
                manager.onConnected += (id, name) => connectedAs = id + " " + name;
                manager.Connect();
                Assert.Equal("player-1 Ana", connectedAs);
                // A successful Connect clears the refusal flag set above.
                Assert.False(manager.LoggedOutOrRefusedLogin);

                // The sign-out result arrives under the leaderboard request code, yet it still
                // marks the player as logged out and disconnects.
                manager.OnActivityResult(GooglePlayServicesManager.googleApiLeaderboardCode, (Result)GamesActivityResultCodes.ResultSignOut, null);
                Assert.True(manager.LoggedOutOrRefusedLogin);
                Assert.False(manager.IsConnected);
            }
            finally
            {
                GoogleApiClient.SignedInPlayer = null;
            }
        }

        [Fact]
        public void ASnapshotThatCannotBeOpenedIsNotReportedAsLoaded()
        {
            GooglePlayServicesManager manager = new GooglePlayServicesManager(new Activity());

            // Nobody is connected, so the open fails: the error flag is set and the loaded flag
            // stays false.
            manager.LoadSnapshot("slot-1");

            Assert.False(manager.hasLoadedSnapshotSuccessfully);
            Assert.True(manager.LoadSnapshotError);
        }

        [Fact]
        public void ASnapshotSaveThatFailsOrCannotBeOpenedReportsItsError()
        {
            GooglePlayServicesManager manager = new GooglePlayServicesManager(new Activity());
            // Not connected: opening the snapshot throws.
            manager.SaveSnapshot("slot-1");
            Assert.True(manager.SaveSnapshotError);

            GoogleApiClient.SignedInPlayer = new Player();
            try
            {
                manager.Connect();
                // Connected, but the servers answer as to an offline device: the open fails.
                manager.SaveSnapshot("slot-1");
                Assert.True(manager.SaveSnapshotError);
                Assert.False(manager.hasSavedSnapshotSuccessfully);
                // Loading fails the same way as saving, so both error flags are set.
                manager.LoadSnapshot("slot-1");
                Assert.True(manager.LoadSnapshotError);
            }
            finally
            {
                GoogleApiClient.SignedInPlayer = null;
            }
        }
    }
}
