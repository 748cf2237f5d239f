/*
 * Checks that the analytics wrapper, once configured through GameFlags and initialized on an
 * Activity, sends events to whichever service was chosen. Firebase gets events with their
 * key-value pairs and the screen name, App Center and HockeyApp get events as dictionaries, and a
 * reported freeze arrives with its error text and play duration. Each test calls Start first, so
 * the service choice and IDs are set before InitializeAnalyticsWrapper runs. Results are read back
 * from the lists each service's class keeps of what it received, newest last.
 */
using System.Collections.Generic;
using System.Threading;
using AnalyticsWrapper;
using AnalyticsWrapper.ANRWatchdog;
using Android.App;
using Firebase.Analytics;
using HockeyApp.Android.Metrics;
using Microsoft.AppCenter.Analytics;
using Xamarin.ANRWatchDog;
using Xunit;

namespace Tests.Wrappers
{
    // GameFlags and the SDK stand-ins are static, so these run one at a time.
    [Collection("AnalyticsWrapper")]
    public class AnalyticsWrapperTests
    {
        static readonly Activity activity = new Activity();

        /// <summary>
        /// The crash and analytics services are chosen separately, and the same Activity fills both
        /// of the initializer's first two arguments.
        /// </summary>
        static void Start(ServiceType crash, ServiceType analytics, bool watchForFreezes = false)
        {
            GameFlags.SetUpAnalyticsWrapper(crash, analytics, "crash-id", "analytics-id");
            AnalyticsInit.InitializeAnalyticsWrapper(activity, activity, watchForFreezes);
        }

        /// <summary>
        /// Takes the last entry, so it is only called after something was logged; on an empty list
        /// the index is -1 and the read throws.
        /// </summary>
        static KeyValuePair<string, Android.OS.Bundle> LastFirebaseEvent()
        {
            List<KeyValuePair<string, Android.OS.Bundle>> logged = FirebaseAnalytics.GetInstance(activity).LoggedEvents;
            return logged[logged.Count - 1];
        }

        [Fact]
        public void FirebaseLogsTheEventWithItsValuesAndTheScreenView()
        {
            Start(ServiceType.None, ServiceType.FireBase);

            // Each string array is one key followed by its value, which is why the bundle holds
            // level as "3" and mode as "hard".
            AnalyticsEventLog.TrackAnaylticsEvent("level_up", new[] { "level", "3" }, new[] { "mode", "hard" });
            AnalyticsEventLog.SetScreenView(activity, "shop");

            KeyValuePair<string, Android.OS.Bundle> logged = LastFirebaseEvent();
            Assert.Equal("level_up", logged.Key);
            Assert.Equal("3", logged.Value.GetString("level"));
            Assert.Equal("hard", logged.Value.GetString("mode"));
            Assert.Equal("shop", FirebaseAnalytics.GetInstance(activity).CurrentScreen);
        }

        [Fact]
        public void AppCenterServingBothRolesTracksTheEvent()
        {
            Start(ServiceType.AppCenter, ServiceType.AppCenter);

            // App Center reads its enabled state on a background task and drops events until then.
            int before = Analytics.TrackedEvents.Count;
            // Tracks the event again on every poll until the count grows, for up to 5000 ms.
            // Several copies may land this way, so only the last entry is checked.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                AnalyticsEventLog.TrackAnaylticsEvent("purchase", "item", "sword");
                return Analytics.TrackedEvents.Count > before;
            }, 5000));

            KeyValuePair<string, IDictionary<string, string>> tracked = Analytics.TrackedEvents[Analytics.TrackedEvents.Count - 1];
            Assert.Equal("purchase", tracked.Key);
            Assert.Equal("sword", tracked.Value["item"]);
        }

        [Fact]
        public void HockeyAppTracksTheEventWithItsValues()
        {
            Start(ServiceType.HockeyApp, ServiceType.HockeyApp);

            AnalyticsEventLog.TrackAnaylticsEvent("quit", new Dictionary<string, string> { { "screen", "map" } });

            KeyValuePair<string, IDictionary<string, string>> tracked = MetricsManager.TrackedEvents[MetricsManager.TrackedEvents.Count - 1];
            Assert.Equal("quit", tracked.Key);
            Assert.Equal("map", tracked.Value["screen"]);
        }

        [Fact]
        public void AFreezeIsTrackedWithItsErrorAndThePlayDuration()
        {
            Start(ServiceType.None, ServiceType.FireBase, watchForFreezes: true);

            ANRError error = new ANRError();
            // Calls the listener directly, as the watchdog would on a freeze.
            new MyANRListener().OnAppNotResponding(error);

            KeyValuePair<string, Android.OS.Bundle> logged = LastFirebaseEvent();
            Assert.Equal("ANRWatchDog", logged.Key);
            Assert.Equal(error.ToString(), logged.Value.GetString("ANR error"));
            // The duration arrives as a whole-number string, and a short run keeps it within 0 to
            // 60.
            Assert.InRange(long.Parse(logged.Value.GetString("PlayDuration")), 0, 60);
        }
    }
}
