// Stand-in for the HockeyApp SDK's metrics: nothing is uploaded; the tracked events stay in TrackedEvents.
using System.Collections.Generic;

namespace HockeyApp.Android.Metrics
{
    public class MetricsManager
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, string>>> TrackedEvents = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static void Register(global::Android.App.Application application, string appIdentifier)
        {
        }

        public static void TrackEvent(string eventName)
        {
            TrackEvent(eventName, null, null);
        }

        public static void TrackEvent(string eventName, IDictionary<string, string> properties)
        {
            TrackEvent(eventName, properties, null);
        }

        /// <summary>
        /// The measurements are not kept; only the name and properties are recorded.
        /// </summary>
        public static void TrackEvent(string eventName, IDictionary<string, string> properties, IDictionary<string, Java.Lang.Double> measurements)
        {
            TrackedEvents.Add(new KeyValuePair<string, IDictionary<string, string>>(eventName, properties));
        }
    }
}
