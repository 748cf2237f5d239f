/*
 * Exercises the Android side of the social layer: Play Games achievements, cloud save and load,
 * Facebook sign-in, friend lookups, screenshots, sharing and local notifications. Each platform
 * test gets a new manager from AndroidGame, calls UpdateSocialManager as a frame tick, and reads
 * the results from shared static state such as CloudSaveManager.cloudesavestate,
 * GamesClass.Achievements.UnlockRequests and SocialPlatformManager.LastErrorstatussReturned. Tests
 * that change a static value, such as the signed-in player or the cloud timeout, put it back in a
 * finally block, so the next test in the collection starts from the same state. The screenshot
 * test draws on the shared offscreen game and deletes only the files it added to the Pictures
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using BrasaVel;
using BrasaVel.CloudSave;
using BrasaVel.Notifications;
using BrasaVel.ScreenGrab;
using BrasaVel.Share;
using BrasaVel.SocialPlatforms;
using GooglePlayServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Spring.Comms;
using Tests.Engine;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// GooglePlayServicesManager, the stand-in's signed-in player and SocialManagerMain's managers are
    /// static, and UpdateSocialManager also drives the shared server client: this collection runs
    /// alone, after the others.
    /// </summary>
    [CollectionDefinition("GooglePlayServices", DisableParallelization = true)]
    public class GooglePlayServicesCollection
    {
    }

    /// <summary>
    /// The platform side of the social manager on an Android game's stand-in device, as the game's
    /// activity starts it (OnCreate_Android before the manager) and ticks it.
    /// </summary>
    [Collection("GooglePlayServices")]
    public class PlatformsTests
    {
        /// <summary>
        /// A fixed player with a constant ID and name. Placing it in GoogleApiClient.SignedInPlayer
        /// makes the Play Games calls see someone signed in.
        /// </summary>
        class Player : IPlayer
        {
            public string PlayerId { get { return "player-1"; } }
            public string DisplayName { get { return "Ana"; } }
        }

        /// <summary>
        /// Each test calls this once, so it gets a new activity and a new manager. The
        /// OnCreate_Android call must come before the constructor, as it does in the game.
        /// </summary>
        static SocialManagerMain AndroidGame()
        {
            SocialManagerMain.OnCreate_Android(new Android.App.Activity());
            return new SocialManagerMain(true, SocialType.PrisonPlanet_UID, false, "cloud", false);
        }

        [Fact]
        public void PlayGamesUnlocksEachAchievementOnlyAtFullProgressAndShowsOnlyItsOwnAchievements()
        {
            // The player is set before the manager exists, so the manager starts signed in.
            // UnlockRequests is shared, and earlier tests may have added to it, so it is emptied
            // first.
            GoogleApiClient.SignedInPlayer = new Player();
            GamesClass.Achievements.UnlockRequests.Clear();
            try
            {
                SocialManagerMain manager = AndroidGame();
                manager.InitializeGoogePlay(new List<string> { "ach_first" }, new List<string> { "board" });
                // A newer build lists a second achievement, which the player's own list lacks.
                manager.Achievements.InitializeGoogePlay(new List<string> { "ach_first", "ach_second" }, new List<string> { "board" });

                // Indices 0 and 1 point into the two-ID list above. At 0.5 progress neither
                // achievement is complete, so the tick must send no unlock.
                manager.Achievements.AchievementProgressMade(0, 0.5f, SocialType.GooglePlayGames);
                manager.Achievements.AchievementProgressMade(1, 0.5f, SocialType.GooglePlayGames);
                manager.UpdateSocialManager();
                Assert.Empty(GamesClass.Achievements.UnlockRequests);

                // At 1f both achievements reach full progress. One tick then sends both unlocks,
                // in index order, which gives ach_first and then ach_second.
                manager.Achievements.AchievementProgressMade(0, 1f, SocialType.GooglePlayGames);
                manager.Achievements.AchievementProgressMade(1, 1f, SocialType.GooglePlayGames);
                manager.UpdateSocialManager();
                Assert.Equal(new[] { "ach_first", "ach_second" }, GamesClass.Achievements.UnlockRequests);

                // The Game Center lists are set up after the Play Games ones. On this Android
                // manager, only the Play Games view may still report that it was shown.
                manager.InitializeGameCenter(new List<string> { "gc_first" }, new List<string> { "gc_board" });
                Assert.True(manager.Achievements.ShowAchievements(SocialType.GooglePlayGames));
                Assert.False(manager.Achievements.ShowAchievements(SocialType.GameCenter));
            }
            finally
            {
                // Cleared so that later tests, which expect nobody to be signed in, see null.
                GoogleApiClient.SignedInPlayer = null;
            }
        }

        [Fact]
        public void APlayGamesCloudLoadWithNobodySignedInTimesOut()
        {
            SocialManagerMain manager = AndroidGame();
            // TimeToTimeout is static. It is saved here and restored in finally, and it is set to
            // 0.5 s so the wait below ends quickly.
            float timeToTimeout = CloudSaveManager.TimeToTimeout;
            CloudSaveManager.TimeToTimeout = 0.5f;
            try
            {
                manager.UpdateSocialManager();
                bool started;
                // With nobody signed in, the request is still accepted (started is true). The
                // outcome arrives later through cloudesavestate as the manager ticks.
                CloudSaveManager.TryToLoadFromCloudSave(SocialType.GooglePlayGames, out started, null);
                Assert.True(started);

                Stopwatch watch = Stopwatch.StartNew();
                // The loop ticks about every 20 ms, which is roughly 25 ticks for a 0.5 s timeout.
                // The 10 s cap makes a stuck load fail the test instead of hanging it.
                while (CloudSaveManager.cloudesavestate == CloudSaveState.LoadingFromCloud && watch.Elapsed.TotalSeconds < 10)
                {
                    manager.UpdateSocialManager();
                    Thread.Sleep(20);
                }
                Assert.Equal(CloudSaveState.Error_TimeOut, CloudSaveManager.cloudesavestate);
                // The range checks that the timeout happened near 0.5 s. It must not happen at
                // once, and it must not be the 10 s cap.
                Assert.InRange(watch.Elapsed.TotalSeconds, 0.4, 5);
            }
            finally
            {
                CloudSaveManager.TimeToTimeout = timeToTimeout;
            }
        }

        [Fact]
        public void APlayGamesCloudSaveWithNobodySignedInEndsNotSignedIn()
        {
            AndroidGame();
            bool started;
            // Unlike the load, the save resolves inside this call. No tick runs before the state
            // is checked.
            CloudSaveManager.TryToSaveToCloud(SocialType.GooglePlayGames, out started, null, "level 3");

            Assert.True(started);
            Assert.Equal(CloudSaveState.ErrorNotSignedIn, CloudSaveManager.cloudesavestate);
        }

        [Fact]
        public void APlayGamesCloudSaveThatCannotOpenFails_AndALoadThatArrivesEndsTheWaitWithTheSave()
        {
            GoogleApiClient.SignedInPlayer = new Player();
            try
            {
                SocialManagerMain manager = AndroidGame();
                // Connects the Play Games service with the player above signed in, so the save
                // gets as far as trying to open the snapshot.
                GooglePlayServicesManager.instance.Connect();
                bool started;
                // The stand-in's servers answer as to an offline device, so the snapshot cannot be opened.
                CloudSaveManager.TryToSaveToCloud(SocialType.GooglePlayGames, out started, null, "level 3");
                // A single tick is enough to move the failed open into Saving_SaveFailed.
                manager.UpdateSocialManager();
                Assert.Equal(CloudSaveState.Saving_SaveFailed, CloudSaveManager.cloudesavestate);

                // The service hands over a snapshot it has read, as a load on a device does.
                CloudSaveManager.TryToLoadFromCloudSave(SocialType.GooglePlayGames, out started, null);
                // The bytes are UTF-16. The assert on LastLoadedCLoudSave expects the tick to
                // decode them back to the same text.
                GooglePlayServicesManager.instance.mostRecentlyLoadedSnapshotData = System.Text.Encoding.Unicode.GetBytes("level 3");
                GooglePlayServicesManager.instance.hasLoadedSnapshotSuccessfully = true;
                manager.UpdateSocialManager();
                Assert.Equal(CloudSaveState.Loading_Success, CloudSaveManager.cloudesavestate);
                Assert.Equal("level 3", CloudSaveManager.LastLoadedCLoudSave);
                // Both Android flags are cleared, which shows the tick ended the wait once the
                // snapshot arrived.
                Assert.False(CloudSave_Android.Instance.WaitingForGoogle);
                Assert.False(CloudSave_Android.Instance.IsLoadingSave);
            }
            finally
            {
                GoogleApiClient.SignedInPlayer = null;
            }
        }

        [Fact]
        public void AFacebookSignInTheStandInCancelsEndsAsCancelled()
        {
            SocialManagerMain manager = AndroidGame();

            manager.SignInTo(SocialType.Facebook);
            // One tick settles the sign-in. The cancel is recorded as a skipped sign-in, and the
            // account stays signed out.
            manager.UpdateSocialManager();

            Assert.True(manager.PlayerHasPreviouslySkippedThisSignIn(SocialType.Facebook));
            Assert.False(manager.GetIsSignedIn(SocialType.Facebook));
        }

        [Fact]
        public void FriendsFromAPlatformWithoutAFriendsCallEndNotFound()
        {
            SocialManagerMain manager = AndroidGame();

            bool started;
            // Steam is asked for friends on this Android manager. The request starts, but the
            // first poll already ends the wait, with NotFound left as the static last error.
            manager.GetFriendsFromSocialPlatform(new List<SocialType> { SocialType.Steam }, out started);
            bool stillWaiting;
            manager.socialplatformmanager.GetAllFreindsFromRequestedPltforms(out stillWaiting);

            Assert.True(started);
            Assert.False(stillWaiting);
            Assert.Equal(ServerCommunicationErrorType.NotFound, SocialPlatformManager.LastErrorstatussReturned);
        }
    }

    /// <summary>
    /// Screenshots read the back buffer of the shared offscreen device after the game's draw.
    /// </summary>
    [Collection("Offscreen drawing")]
    public class ScreenShotTests
    {
        /// <summary>
        /// The offscreen game is shared by the whole drawing collection, so every test draws on the
        /// same device.
        /// </summary>
        readonly OffscreenGame game;

        public ScreenShotTests(OffscreenGame game)
        {
            this.game = game;
        }

        [Fact]
        public void AShotAfterADrawHoldsItsPixelsIsFoundByNameAndIsShared()
        {
            GraphicsDevice device = game.GraphicsDevice;
            // The Pictures folder is created if it is missing. The files listed before the test
            // are used to tell apart the files the test adds.
            string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
            string[] before = Directory.GetFiles(pictures);
            ScreenShotManager screenshots = new ScreenShotManager();
            Sharemanager share = new Sharemanager();
            try
            {
                // The shot is only queued here. It is taken at the next after-draw update, once
                // the device has been cleared to red, so every pixel of it must be red.
                Assert.True(screenshots.TakeScreenShot("level-end", true));
                device.Clear(Color.Red);
                screenshots.UpdatescreenshotstatusAfterBaseDraw(device);
                // The next frame frees the manager for another shot.
                screenshots.UpdatescreenshotstatusAfterBaseDraw(device);

                bool found;
                Texture2D shot = screenshots.GetScreenShot(out found, "level-end");
                Assert.True(found);
                Color[] pixels = new Color[shot.Width * shot.Height];
                shot.GetData(pixels);
                Assert.True(pixels.All(pixel => pixel == Color.Red));
                // Exactly one new file matches the underscore jpg name that the named shot saves.
                Assert.Single(Directory.GetFiles(pictures, "Screenshot_*.jpg").Except(before));

                // One frame asks for the share's shot, the draw takes it, the next frame shares it.
                Assert.True(share.takeScreenShotNowAndShare(ShareTarget.Generic));
                share.UpdateShareManager(screenshots);
                device.Clear(Color.Blue);
                screenshots.UpdatescreenshotstatusAfterBaseDraw(device);
                share.UpdateShareManager(screenshots);

                // The share state is static, and it returns to None once the share is done.
                Assert.Equal(ShareState.None, Sharemanager.sharestate);
                // The share writes a png with a hyphen in its name. Its pixels being blue proves
                // it holds the later frame, not the earlier red shot.
                string shared = Directory.GetFiles(pictures, "Screenshot-*.png").Except(before).Single();
                using (Texture2D sharedImage = Texture2D.FromFile(device, shared))
                {
                    Color[] sharedPixels = new Color[sharedImage.Width * sharedImage.Height];
                    sharedImage.GetData(sharedPixels);
                    Assert.True(sharedPixels.All(pixel => pixel == Color.Blue));
                }
            }
            finally
            {
                // Only the files added during the test are deleted, so any pictures that were
                // already there stay.
                foreach (string file in Directory.GetFiles(pictures).Except(before))
                {
                    File.Delete(file);
                }
            }
        }
    }

    public class NotificationsTests
    {
        [Fact]
        public void TwoScheduledNotificationsAreListedAndOneIsCancelled()
        {
            NotificationsManager notifications = new NotificationsManager();
            bool enabled;
            // IDs 3 and 4 are listed as "ID Title" in the order the notifications were created.
            notifications.CreateLocalNotification("Lives", "Your lives are full", 600, out enabled, UniqueIDForMessageType: 3);
            notifications.CreateScheduledRepeatingLocalNotification("Daily bonus", "Come back for it", 3600, out enabled, UniqueIDForMessageType: 4, RepeatUnit: NotificationsManager.RepeatType.Day);
            Assert.Equal(new[] { "3 Lives", "4 Daily bonus" }, notifications.GetAllScheduledLocalNotifications().Select(n => n.NotificationID + " " + n.Title));

            // The cancel takes the ID as a string. Removing "3" must leave notification 4 listed.
            notifications.CancelSpecifcNotifications("3");
            Assert.Equal(new[] { "4 Daily bonus" }, notifications.GetAllScheduledLocalNotifications().Select(n => n.NotificationID + " " + n.Title));

            notifications.ClearAllNotifications();
            Assert.Empty(notifications.GetAllScheduledLocalNotifications());
        }

        [Fact]
        public void TheBootBroadcastPostsNothing_AndAnAlarmPostsItsNotification()
        {
            NotificationsAndroid receiver = new NotificationsAndroid();
            Android.Content.Context context = Android.App.Application.Context;
            // The boot-completed broadcast has no notification extras. ID 0 is checked to be
            // absent from the static NotifiedIds list.
            receiver.OnReceive(context, new Android.Content.Intent(Android.Content.Intent.ActionBootCompleted));
            Assert.DoesNotContain(0, Android.App.NotificationManager.NotifiedIds);

            // The alarm intent carries a heading, identifier 7 and a useSound value, and posting
            // it must record ID 7.
            Android.Content.Intent alarm = new Android.Content.Intent(context, typeof(NotificationsAndroid));
            alarm.PutExtra("heading", "Lives");
            alarm.PutExtra("identifier", 7);
            alarm.PutExtra("useSound", "none");
            receiver.OnReceive(context, alarm);
            Assert.Contains(7, Android.App.NotificationManager.NotifiedIds);
        }
    }
}
