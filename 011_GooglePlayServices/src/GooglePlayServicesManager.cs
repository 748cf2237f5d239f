/*
 * Wraps a Google Play Games and Drive API client for one Android activity. The constructor builds
 * the client and publishes itself as the static instance, which the two listener classes at the
 * end read to update flags and raise the public delegate fields. Connect leads to the connection
 * callbacks; a failure that has a resolution starts the sign-in screen, whose result comes back
 * through OnActivityResult and triggers Reconnect. Saved games go through the snapshot picker,
 * whose result selects SaveSnapshot or LoadSnapshot; both block the caller on a task and report
 * only through public flags and an error description, while friends arrive asynchronously in a
 * caller-supplied callback.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Gms.Games;
using Android.Gms.Games.Snapshot;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Drive;

namespace GooglePlayServices
{
    /// <summary>
    /// Only the most recently constructed manager receives listener events, because the constructor
    /// overwrites the static instance that the listener classes read.
    /// </summary>
    public class GooglePlayServicesManager
    {
        /// <summary>
        /// These request codes go to StartActivityForResult or StartResolutionForResult, and
        /// OnActivityResult tells the returning screens apart by them, so they must stay distinct
        /// from each other and from the host activity's own request codes.
        /// </summary>
        public static readonly int googleApiConnectionCode = 667;
        public static readonly int googleApiAchievementCode = 41333;
        public static readonly int googleApiLeaderboardCode = 34304;
        public static readonly int googleApiSaveGamesCode = 9009;

        /// <summary>
        /// Built in Init without connecting; it is internal so the listener classes can read it
        /// through the static instance.
        /// </summary>
        internal GoogleApiClient gPlayClient;
        /// <summary>
        /// Launches every Play Games screen, so its results only reach this class if the host
        /// activity passes them to OnActivityResult.
        /// </summary>
        internal Activity refMainActivity;

        /// <summary>
        /// The same listener objects go both to the Builder constructor and to
        /// AddConnectionCallbacks and AddOnConnectionFailedListener.
        /// </summary>
        private MyGoogleApiClientOnConnectionFailedListener connectionFailedListener;
        private MyGoogleApiClientConnectionCallbacks connectionCallbacks;

        /// <summary>
        /// Every delegate field is checked for null before it is invoked, so a handler may be left
        /// unset.
        /// </summary>
        public GooglePlayServicesDelegates.OnConnected onConnected;
        public GooglePlayServicesDelegates.OnConnectionFailed onConnectionFailed;
        public GooglePlayServicesDelegates.OnConnectionSuspended onConnectionSuspended;
        public GooglePlayServicesDelegates.OnDisconnected onDisconnected;
        public GooglePlayServicesDelegates.OnDoneShowingAchievements onDoneShowingAchievements;
        public GooglePlayServicesDelegates.OnDoneShowingLeaderboards onDoneShowingLeaderboards;

        /// <summary>
        /// Read when the open succeeds in SaveSnapshot and used as the cover image, so it must be
        /// set before saving.
        /// </summary>
        public Android.Graphics.Bitmap saveBitmap;     // The bitmap to save to your save file
        public bool hasLoadedSnapshotSuccessfully;  // has loading of data been opened
        public bool hasSavedSnapshotSuccessfully;   // has save of data been successful
        public bool HasCancelledView;               // If user has selected cancel from the save view (whether loading or saving)
        /// <summary>
        /// Set before the empty check, so it can hold a zero-length array while
        /// hasLoadedSnapshotSuccessfully is false.
        /// </summary>
        public byte[] mostRecentlyLoadedSnapshotData;
        /// <summary>
        /// LoadSnapshotError and SaveSnapshotError are cleared when their operation starts and set
        /// on any failure, with SnapshotErrorDescription holding the message.
        /// </summary>
        public bool LoadSnapshotError;
        public bool SaveSnapshotError;

        /// <summary>
        /// Filled by SetDataToBeSaved and kept after saving, so a later save without a new call
        /// writes the same bytes again; null is written as an empty array.
        /// </summary>
        private byte[] byteDataToBeSaved;

        /// <summary>
        /// True only between Reconnect and the next Connect, Disconnect, connect, suspend or
        /// disconnect callback; while set, a failed connection is reported through
        /// onConnectionFailed instead of opening the sign-in screen, so a failure right after that
        /// screen returns does not reopen it.
        /// </summary>
        internal bool reconnectFlag;

        /// <summary>
        /// Set when the games UI returns a sign-out or the sign-in screen is cancelled, and cleared
        /// once connected, so the game can stop signing the player in again.
        /// </summary>
        public bool LoggedOutOrRefusedLogin { get; internal set; }

        /// <summary>
        /// Assigned before Init runs, so it already points at this object if building the client
        /// throws; static because the listener classes hold no other reference to the manager.
        /// </summary>
        public static GooglePlayServicesManager instance { get; private set; }

        /// <summary>
        /// The lists are parallel: ids[i] and names[i] describe the same player.
        /// </summary>
        public delegate void LoadedFriends(List<string> ids, List<string> names);
        /// <summary>
        /// Holds one callback at a time, so if LoadConnectedPlayers is called again before a result
        /// arrives, both results go to the newer callback.
        /// </summary>
        private LoadedFriends loadFriendsCallback;

        /// <summary>
        /// Returns an empty string for null or empty data; otherwise decodes with the same UTF-16
        /// little-endian encoding that SetDataToBeSaved uses, so text round-trips, for example "ab"
        /// is stored as the four bytes 61 00 62 00.
        /// </summary>
        public string GetMostRecentlyLoadedSnapshotDataAsString()
        {
            if (mostRecentlyLoadedSnapshotData == null || mostRecentlyLoadedSnapshotData.Length <= 0)
                return string.Empty;
            return GetString(mostRecentlyLoadedSnapshotData);
        }
        private byte[] GetBytes(string str)
        {
            return System.Text.Encoding.Unicode.GetBytes(str);
        }
        private string GetString(byte[] bytes)
        {
            return System.Text.Encoding.Unicode.GetString(bytes);
        }
        /// <summary>
        /// Converts at call time, so later changes to the caller's string are saved only after this
        /// is called again.
        /// </summary>
        public void SetDataToBeSaved(string _saveDataAsString)
        {
            this.byteDataToBeSaved = this.GetBytes(_saveDataAsString);
        }

        /// <summary>
        /// The client is built here but stays unconnected until Connect is called.
        /// </summary>
        public GooglePlayServicesManager(Activity mainActivity)
        {
            instance = this;
            Init(mainActivity);
        }

        /// <summary>
        /// Games and Drive with the app-folder scope are added to one client, which the snapshot
        /// calls below use as well.
        /// </summary>
        private void Init(Activity mainActivity)
        {
            this.refMainActivity = mainActivity;
            connectionFailedListener = new MyGoogleApiClientOnConnectionFailedListener();
            connectionCallbacks = new MyGoogleApiClientConnectionCallbacks();

            try
            {
                // get the google client ready but do not connect yet
                gPlayClient = new GoogleApiClient.Builder(mainActivity, connectionCallbacks, connectionFailedListener)
                .AddApi(GamesClass.API)
                .AddScope(GamesClass.ScopeGames)
                .AddApi(DriveClass.API)
                .AddScope(DriveClass.ScopeAppfolder)
                .AddConnectionCallbacks(connectionCallbacks)
                .AddOnConnectionFailedListener(connectionFailedListener)
                .Build();
            }
            catch (Exception e)
            {
                // Any failure while building the client escapes the constructor, after instance
                // has already been assigned.
                throw e;
            }
        }

        /// <summary>
        /// Clears reconnectFlag so a failure on this attempt may open the sign-in screen; an
        /// exception from Connect is only written to the console, and the outcome arrives later
        /// through the listener classes.
        /// </summary>
        public void Connect()
        {
            if (this.gPlayClient != null)
            {
                reconnectFlag = false;
                try
                {
                    this.gPlayClient.Connect();
                }
                catch (Exception err)
                {
                    Console.WriteLine(err.Message);
                }
            }
        }

        /// <summary>
        /// Sets reconnectFlag first so that a failure is reported through onConnectionFailed rather
        /// than resolved again.
        /// </summary>
        public void Reconnect()
        {
            if (this.gPlayClient != null)
            {
                reconnectFlag = true;
                this.gPlayClient.Reconnect();
            }

        }

        /// <summary>
        /// OnConnectionFailed also calls this before raising onConnectionFailed.
        /// </summary>
        public void Disconnect()
        {
            if (this.gPlayClient != null)
            {
                gPlayClient.Disconnect();
                reconnectFlag = false;
            }
        }

        public bool IsConnected
        {
            get
            {
                return this.gPlayClient.IsConnected;
            }
        }

        public bool IsConnecting
        {
            get
            {
                return this.gPlayClient.IsConnecting;
            }
        }

        /// <summary>
        /// Reads through the static instance's client, which is this object's client unless a
        /// second manager has been constructed.
        /// </summary>
        public string GetPlayerID()
        {
            return GamesClass.Players.GetCurrentPlayer(instance.gPlayClient).PlayerId;
        }

        public string GetPlayerName()
        {
            return GamesClass.Players.GetCurrentPlayer(instance.gPlayClient).DisplayName;
        }


        #region  EVENTS EXAMPLE
        /// <summary>
        /// Passes true as the force-reload argument; the load result is not read.
        /// </summary>
        public void LoadEvents()
        {
            GamesClass.Events.Load(this.gPlayClient, true);
        }

        /// <summary>
        /// Adds _incrementValue to the event's count; the returned result is not checked.
        /// </summary>
        public void SubmitEvent(string _eventID, int _incrementValue)
        {
            GamesClass.Events.Increment(this.gPlayClient, _eventID, _incrementValue);
        }
        #endregion

        #region LEADERBOARD AND ACHIEVEMENTS
        /// <summary>
        /// Fire-and-forget: any exception is swallowed and no status reaches the caller.
        /// </summary>
        public void SubmitLeaderboardScore(string _leaderboardID, long _score)
        {
            try
            {
                GamesClass.Leaderboards.SubmitScore(this.gPlayClient, _leaderboardID, _score);
            }
            catch (Exception) { }
        }

        public void SubmitAchievement(string _achievementID)
        {
            //To unlock something that is not based on incremental achievement
            try
            {
                // Exceptions are swallowed here too, so a failed unlock is silent.
                GamesClass.Achievements.UnlockImmediate(this.gPlayClient, _achievementID);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The screen's result returns to OnActivityResult under googleApiAchievementCode, where
        /// onDoneShowingAchievements fires and a sign-out chosen on the screen disconnects the
        /// client.
        /// </summary>
        public void ShowAchievements()
        {
            try
            {
                refMainActivity.StartActivityForResult(GamesClass.Achievements.GetAchievementsIntent(instance.gPlayClient), googleApiAchievementCode);
            }
            catch (Exception)
            {
                // User didnt sign in with google first to get access
                // but ignore this error..
            }
        }

        public void ShowLeaderboards(string _leaderboardID)
        {

            try
            {


                // The result returns under googleApiLeaderboardCode and is handled like the
                // achievements screen.
                refMainActivity.StartActivityForResult(GamesClass.Leaderboards.GetLeaderboardIntent(instance.gPlayClient, _leaderboardID), googleApiLeaderboardCode);

            }
            catch (Exception)
            {
                // User didnt sign in with google first to get access
                // but ignore this error..
            }
        }
        #endregion


        #region  SAVED GAMES
        /// <summary>
        /// Titles the picker with the app's label, so an app labelled Foo gets "Foo Save Files".
        /// </summary>
        public void ShowSavedGamesUI()
        {

            int resId = refMainActivity.ApplicationInfo.LabelRes;
            string ourAppName;
            // A zero resource ID means the label is not a string resource, so the non-localized
            // label is used instead.
            if (resId == 0)
            {
                ourAppName = refMainActivity.ApplicationInfo.NonLocalizedLabel.ToString();
            }
            else
            {
                ourAppName = refMainActivity.GetString(resId);
            }
            string savedGamesUIMessage = ourAppName + " Save Files";
            if (this.gPlayClient != null)
            {
                int maxNumberOfSavedGamesToShow = 5;

                // The two true arguments allow adding a new save and deleting saves, and at most
                // five existing saves are listed.
                Intent savedGamesIntent = GamesClass.Snapshots.GetSelectSnapshotIntent(gPlayClient, savedGamesUIMessage, true, true, maxNumberOfSavedGamesToShow);
                // The choice comes back to OnActivityResult, which saves under currentSaveName for
                // a new entry or loads the picked one.
                refMainActivity.StartActivityForResult(savedGamesIntent, googleApiSaveGamesCode);
            }
        }

        /// <summary>
        /// Resets the three status flags, then runs the open, write and commit chain on a task and
        /// waits for it, so the calling thread blocks; the commit's own result is not awaited, so
        /// it is delivered in a nested callback.
        /// </summary>
        public void SaveSnapshot(string _snapshotName)
        {
            hasSavedSnapshotSuccessfully = false;
            HasCancelledView = false;
            SaveSnapshotError = false;
            Task t = new Task(() =>
            {
                //the API will need to create a snapshot with your given name
                //If you use an existing save name as the parameter, you may get conflicts if the saved game was made on a different device than the device that is attempting to save the game
                try
                {
                    // True lets the call create a snapshot when no save has this name.
                    PendingResult pendingResult = GamesClass.Snapshots.Open(this.gPlayClient, _snapshotName, true, 3);
                    pendingResult.SetResultCallback<ISnapshotsOpenSnapshotResult>((_openSnapshotRes) =>
                    {
                        if (_openSnapshotRes.Status.IsSuccess)
                        {
                            // write bytes to snapshot
                            Android.Graphics.Bitmap imageToBeSaved = saveBitmap;

                            // A null payload becomes an empty array, so a save without
                            // SetDataToBeSaved still commits, with no data.
                            if (byteDataToBeSaved == null)
                            {
                                byteDataToBeSaved = new byte[0];
                            }
                            _openSnapshotRes.Snapshot.SnapshotContents.WriteBytes(byteDataToBeSaved);

                            // create the change list
                            ISnapshotMetadataChange metadata = new SnapshotMetadataChangeBuilder()
                                .SetCoverImage(imageToBeSaved)
                                .SetDescription(currentDescription)
                                .Build();

                            // commit the snapshot and close it ...
                            PendingResult pendingResultCommit = GamesClass.Snapshots.CommitAndClose(this.gPlayClient, _openSnapshotRes.Snapshot, metadata);
                            // Success and error for the whole save are decided only here, after
                            // the commit.
                            pendingResultCommit.SetResultCallback<ISnapshotsCommitSnapshotResult>((_commitRes) =>
                            {
                                if (_commitRes.Status.IsSuccess)
                                    hasSavedSnapshotSuccessfully = true;
                                else
                                {
                                    hasSavedSnapshotSuccessfully = false;
                                    SaveSnapshotError = true;
                                    SnapshotErrorDescription = "Unable to save snapshot, please try again later";
                                }
                            });

                        }
                        else
                        {
                            // A failed open, including a cancelled one, is reported as a save
                            // error.
                            SaveSnapshotError = true;
                            SnapshotErrorDescription = "Unable to open snapshot, please try again later";
                        }
                        // Taken from the open result after either branch, so a cancelled open sets
                        // both SaveSnapshotError and HasCancelledView.
                        HasCancelledView = _openSnapshotRes.Status.IsCanceled;

                    });

                    // Blocks the task's thread until the open result is ready.
                    pendingResult.Await();
                }
                catch (Exception)
                {
                    // An exception from opening or awaiting is reported as a save error with the
                    // generic message.
                    SaveSnapshotError = true;
                    SnapshotErrorDescription = "Unable to save snapshot, please try again later";
                }
            });

            t.Start();
            // Wait makes SaveSnapshot synchronous for its caller.
            t.Wait();
        }

        /// <summary>
        /// Used when the picker's new-save entry is chosen; it is replaced by the unique name of
        /// any snapshot picked for loading, so a later new save from the picker writes under that
        /// loaded name.
        /// </summary>
        public string currentSaveName = "DefaultCurrentSaveName";
        /// <summary>
        /// Written as the description in the metadata of every saved snapshot.
        /// </summary>
        public string currentDescription = "This are the wise words of brimeza, Fart alot and smile";
        /// <summary>
        /// Meaningful only while LoadSnapshotError or SaveSnapshotError is set; it is not reset
        /// when an operation starts, so an old message remains after a later success.
        /// </summary>
        public string SnapshotErrorDescription = "Unknown error";

        /// <summary>
        /// Follows the same pattern as SaveSnapshot: resets the flags, opens on a task and waits,
        /// then handles a conflict, a missing snapshot, or any other status.
        /// </summary>
        public void LoadSnapshot(string _snapshotName)
        {
            // Starts as false and is set only once the snapshot's data has been read.
            hasLoadedSnapshotSuccessfully = false;
            HasCancelledView = false;
            LoadSnapshotError = false;
            Task t = new Task(() =>
            {
                try
                {
                    // False means a missing name is reported as not found rather than created.
                    PendingResult pendingResult = GamesClass.Snapshots.Open(this.gPlayClient, _snapshotName, false);
                    pendingResult.SetResultCallback<ISnapshotsOpenSnapshotResult>((_openSnapshotRes) =>
                    {
                        // A conflict means the server holds two versions of the same save that
                        // must be reduced to one before reading.
                        if (_openSnapshotRes.Status.StatusCode == GamesStatusCodes.StatusSnapshotConflict)
                        {
                            //Conflict Resolution Time
                            // there was a snapshot on a different device that the cloud recognises
                            var conflictId = _openSnapshotRes.ConflictId;
                            var conflictingSnapshot = _openSnapshotRes.ConflictingSnapshot;
                            var mostRecentSnapshot = _openSnapshotRes.Snapshot;
                            // Keeps whichever version has the later LastModifiedTimestamp: with
                            // the opened one at 1000 and the conflicting one at 2000, the
                            // conflicting one wins; on a tie the opened snapshot is kept.
                            if (_openSnapshotRes.Snapshot.Metadata.LastModifiedTimestamp < conflictingSnapshot.Metadata.LastModifiedTimestamp)
                            {
                                // Conflicting Snapshot was more recently modified 
                                mostRecentSnapshot = conflictingSnapshot;
                            }

                            try
                            { // Resolve conflict
                                PendingResult resolveResult = GamesClass.Snapshots.ResolveConflict(this.gPlayClient, conflictId, mostRecentSnapshot);
                                resolveResult.SetResultCallback<ISnapshotsOpenSnapshotResult>((_resolveSnapshotres) =>
                                {
                                    // Only a StatusOk result is read; any other status leaves
                                    // every flag as reset, so the caller sees neither success nor
                                    // LoadSnapshotError.
                                    if (_resolveSnapshotres.Status.StatusCode == (int)Android.Gms.Games.GamesStatusCodes.StatusOk)
                                    {
                                        if (_resolveSnapshotres.Status.IsSuccess)
                                        {
                                            // Contents are read before the snapshot is closed.
                                            mostRecentlyLoadedSnapshotData = _resolveSnapshotres.Snapshot.SnapshotContents.ReadFully();
                                            GamesClass.Snapshots.DiscardAndClose(this.gPlayClient, _resolveSnapshotres.Snapshot);
                                            this.hasLoadedSnapshotSuccessfully = true;
                                            // An empty save counts as not loaded, even though the
                                            // empty array is kept.
                                            if (mostRecentlyLoadedSnapshotData.Length <= 0)
                                            {
                                                hasLoadedSnapshotSuccessfully = false;
                                                System.Console.WriteLine("Snapshot is empty!");
                                            }
                                        }
                                        else
                                            this.hasLoadedSnapshotSuccessfully = false;

                                        this.HasCancelledView = _resolveSnapshotres.Status.IsCanceled;
                                    }

                                });
                                // Await blocks inside the open callback until the resolve result
                                // arrives.
                                resolveResult.Await();
                            }
                            catch (Exception)
                            {
                                // A failure while resolving is only logged, and no error flag is
                                // set.
                                System.Console.WriteLine("RESOLVE SNAPSHOT FAILED");
                            }
                        }
                        else if (_openSnapshotRes.Status.StatusCode == GamesStatusCodes.StatusSnapshotNotFound)
                        {
                            // snapshot not found, possibly never synced to cloud here or on a different device
                            LoadSnapshotError = true;
                            // Not-found is flagged as an error without reading any data.
                            SnapshotErrorDescription = "Snapshot not found, this could happen when you delete a save from another device but it is not connected to the internet. Please ensure that auto-sync for Google account is on and try to sync manually";
                            HasCancelledView = _openSnapshotRes.Status.IsCanceled;
                        }
                        else
                        {
                            // Any status other than a conflict or not-found is judged by IsSuccess
                            // alone.
                            if (_openSnapshotRes.Status.IsSuccess)
                            {
                                mostRecentlyLoadedSnapshotData = _openSnapshotRes.Snapshot.SnapshotContents.ReadFully();
                                // Read only, so the open snapshot is closed without a commit.
                                GamesClass.Snapshots.DiscardAndClose(this.gPlayClient, _openSnapshotRes.Snapshot);
                                hasLoadedSnapshotSuccessfully = true;
                                // As in the conflict path, zero bytes are treated as a failed
                                // load.
                                if (mostRecentlyLoadedSnapshotData.Length <= 0)
                                {
                                    hasLoadedSnapshotSuccessfully = false;
                                    System.Console.WriteLine("Snapshot is empty!");
                                }
                            }
                            else
                            {
                                hasLoadedSnapshotSuccessfully = false;
                                LoadSnapshotError = true;
                                SnapshotErrorDescription = "Unable to load snapshot, please try again later";
                            }

                            // Taken from the open result, so a cancelled open shows as both
                            // LoadSnapshotError and HasCancelledView.
                            HasCancelledView = _openSnapshotRes.Status.IsCanceled;
                        }
                    });
                    pendingResult.Await();
                }
                catch (Exception)
                {
                    // An exception from opening or awaiting becomes a load error; data from an
                    // earlier load stays in mostRecentlyLoadedSnapshotData.
                    LoadSnapshotError = true;
                    SnapshotErrorDescription = "Unable to load snapshot, please try again later";
                }
            });

            t.Start();
            // Wait makes LoadSnapshot synchronous for its caller.
            t.Wait();
        }



        /// <summary>
        /// Dispatches each returning screen on its request code; the saved-games branch runs a full
        /// save or load synchronously on the calling thread.
        /// </summary>
        public void OnActivityResult(int _requestCode, Result _resultCode, Intent _intent)
        {
            // Saved-games results need an intent; their code matches none of the codes checked in
            // the chain below.
            if (_intent != null && _requestCode == GooglePlayServicesManager.googleApiSaveGamesCode)
            {
                // The new-save extra is checked first, and a result carrying neither extra does
                // nothing.
                if (_intent.HasExtra("com.google.android.gms.games.SNAPSHOT_NEW"))
                {
                    this.SaveSnapshot(this.currentSaveName);
                }
                else if (_intent.HasExtra("com.google.android.gms.games.SNAPSHOT_METADATA"))
                {
                    // This is a save file with unique name to look it up
                    var snap = (Android.Gms.Games.Snapshot.SnapshotMetadataEntity)_intent.GetParcelableExtra("com.google.android.gms.games.SNAPSHOT_METADATA");
                    // The unique name is kept so that later saves and loads target this snapshot.
                    this.currentSaveName = snap.UniqueName;
                    this.LoadSnapshot(currentSaveName);
                }
            }
            // A cancelled sign-in is remembered, but Reconnect runs for every sign-in result, so a
            // second failure goes to onConnectionFailed instead of reopening sign-in.
            if (_requestCode == GooglePlayServicesManager.googleApiConnectionCode)
            {
                if (_resultCode == Result.Canceled)
                    instance.LoggedOutOrRefusedLogin = true;
                instance.Reconnect();
            }
            else if (_requestCode == GooglePlayServicesManager.googleApiAchievementCode)
            {
                if (instance.onDoneShowingAchievements != null)
                    instance.onDoneShowingAchievements();

                // The done callback fires before any disconnect caused by a sign-out chosen on the
                // screen.
                if ((int)_resultCode == GamesActivityResultCodes.ResultSignOut)
                {
                    instance.LoggedOutOrRefusedLogin = true;
                    instance.Disconnect();
                }
            }
            else if (_requestCode == GooglePlayServicesManager.googleApiLeaderboardCode)
            {
                if (instance.onDoneShowingLeaderboards != null)
                    instance.onDoneShowingLeaderboards();

                // A sign-out chosen on the leaderboard screen is handled the same way as on the
                // achievements screen.
                if ((int)_resultCode == GamesActivityResultCodes.ResultSignOut)
                {
                    instance.LoggedOutOrRefusedLogin = true;
                    instance.Disconnect();
                }
            }
        }
        #endregion

        #region FRIENDS LIST
        /// <summary>
        /// Stores the callback, then asks for connected players with a forced reload; GotFriends
        /// runs when the result arrives.
        /// </summary>
        public void LoadConnectedPlayers(LoadedFriends callback)
        {
            loadFriendsCallback = callback;
            IResultCallback loadCallback = new ResultCallback<IPlayersLoadPlayersResult>(GotFriends);
            GamesClass.Players.LoadConnectedPlayers(instance.gPlayClient, true).SetResultCallback(loadCallback);
        }

        /// <summary>
        /// Calls the stored callback with empty lists on failure, so a failure looks the same as
        /// having no connected players.
        /// </summary>
        private void GotFriends(IPlayersLoadPlayersResult res)
        {
            var ids = new List<string>();
            var names = new List<string>();
            if (res.Status.IsSuccess)
            {
                foreach (var item in res.Players)
                {
                    ids.Add(item.PlayerId);
                    names.Add(item.DisplayName);
                }
            }
            // Invoked without a null check, so the callback passed to LoadConnectedPlayers must
            // not be null.
            loadFriendsCallback(ids, names);
        }

        #endregion
    }

    /// <summary>
    /// Forwards the client's connection events to the static manager, clearing reconnectFlag and
    /// raising the matching delegate.
    /// </summary>
    public class MyGoogleApiClientConnectionCallbacks : Java.Lang.Object, GoogleApiClient.IConnectionCallbacks
    {
        /// <summary>
        /// Clears reconnectFlag and LoggedOutOrRefusedLogin only after the current player has been
        /// read; if that read or the onConnected handler throws, onDisconnected is raised instead.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            try
            {
                Console.WriteLine("GooglePlayServiceWrapper:OnConnected");
                Console.WriteLine("GooglePlayServiceWrapper: IsConnected: " + GooglePlayServicesManager.instance.gPlayClient.IsConnected);
                var _player = GamesClass.Players.GetCurrentPlayer(GooglePlayServicesManager.instance.gPlayClient);

                GooglePlayServicesManager.instance.reconnectFlag = false;
                GooglePlayServicesManager.instance.LoggedOutOrRefusedLogin = false;

                if (GooglePlayServicesManager.instance.onConnected != null)
                {
                    GooglePlayServicesManager.instance.onConnected(_player.PlayerId, _player.DisplayName);
                }
            }
            catch (Exception)
            {
                // something went wrong during connection. No incident though as error is thrown if you are not signed in to
                // Google acct in the phone.
                if (GooglePlayServicesManager.instance.onDisconnected != null)
                {
                    GooglePlayServicesManager.instance.onDisconnected();
                }
            }
        }

        public void OnDisconnected()
        {
            GooglePlayServicesManager.instance.reconnectFlag = false;
            if (GooglePlayServicesManager.instance.onDisconnected != null)
            {
                GooglePlayServicesManager.instance.onDisconnected();
            }
        }

        /// <summary>
        /// The cause code is not passed on, so handlers get no detail about the suspension.
        /// </summary>
        public void OnConnectionSuspended(int cause)
        {
            GooglePlayServicesManager.instance.reconnectFlag = false;
            if (GooglePlayServicesManager.instance.onConnectionSuspended != null)
            {
                GooglePlayServicesManager.instance.onConnectionSuspended();
            }
        }

    }

    /// <summary>
    /// Chooses between showing Google's resolution UI and reporting the failure to the game.
    /// </summary>
    public class MyGoogleApiClientOnConnectionFailedListener : Java.Lang.Object, GoogleApiClient.IOnConnectionFailedListener
    {
        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        {
            System.Console.WriteLine("GooglePlayServicesWrapper::OnConnectionFailed");
            System.Console.WriteLine(result);

            // The resolution screen starts only on an attempt not made through Reconnect and only
            // when the result offers one; its outcome returns through OnActivityResult under
            // googleApiConnectionCode.
            if (!GooglePlayServicesManager.instance.reconnectFlag && result != null && result.HasResolution)
            {
                // let the user sign into google via the UI
                System.Console.WriteLine("Trying to resolve connection...");
                result.StartResolutionForResult(
                    GooglePlayServicesManager.instance.refMainActivity,
                    GooglePlayServicesManager.googleApiConnectionCode);
            }
            else
            {
                // The flag reset and Disconnect happen only when an onConnectionFailed handler is
                // set; without one, the failure leaves the client and reconnectFlag as they are.
                if (GooglePlayServicesManager.instance.onConnectionFailed != null)
                {
                    GooglePlayServicesManager.instance.reconnectFlag = false;
                    GooglePlayServicesManager.instance.Disconnect();
                    GooglePlayServicesManager.instance.onConnectionFailed();
                }
            }
        }
    }
}
