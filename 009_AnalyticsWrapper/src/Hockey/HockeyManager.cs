using HockeyApp.Android;
using HockeyApp.Android.Metrics;
using Android.Content;
using Android.App;
using System.Collections.Generic;
using Java.Lang;

namespace AnalyticsWrapper.Hockey
{
    public class HockeyManager
    {
        /// <summary>
        /// Only ever set to true; no shown code resets it.
        /// </summary>
        internal static bool HasInit;

        public static void InitHockey(Activity activity, string AppID)
        {
            // Crash reporting is tied to the activity, while metrics use the whole Application so
            // they span the session.
            CrashManager.Register(activity, AppID);
            MetricsManager.Register(activity.Application, AppID);
            // Set last, so it stays false if either registration throws.
            HasInit = true;
        }

        /// <summary>
        /// Track a custom event
        /// </summary>
        /// <param name="eventName">Name of custom event</param>
        public static void HockeyTrackEvent(string eventName)
        {
            MetricsManager.TrackEvent(eventName);
        }

        /// <summary>
        /// Track a custom event with params
        /// </summary>
        /// <param name="eventName">Name of custom event</param>
        public static void HockeyTrackEvent(string eventName, Dictionary<string, string> properties)
        {
            MetricsManager.TrackEvent(eventName, properties);
        }

        /// <summary>
        /// Track a custom event with params and metrics
        /// </summary>
        /// <param name="eventName">Name of custom event</param>
        public static void HockeyTrackEvent(string eventName, Dictionary<string, string> properties, Dictionary<string, Double> measurements)
        {
            // Measurements carry numeric values; properties carry text.
            MetricsManager.TrackEvent(eventName, properties, measurements);
        }
    }
}
