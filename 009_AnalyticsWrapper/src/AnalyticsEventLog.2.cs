/*
 * Sends analytics events and screen views to the service chosen by GameFlags.AnalyticsTracking,
 * either Hockey or Firebase. The array and single-pair overloads each build a dictionary and pass
 * it to the dictionary overload, so the choice of service is made in one switch.
 */
using System.Collections.Generic;
using AnalyticsWrapper.Firebase;
using AnalyticsWrapper.Hockey;
using Android.App;

namespace AnalyticsWrapper
{
    public class AnalyticsEventLog
    {
      
        public static void TrackAnaylticsEvent(string eventName, Dictionary<string, string> properties)
        {
            // The static flag is read on every call, so a later setup call changes where events
            // go. With None, or any unlisted value, the event is dropped silently.
            switch (GameFlags.AnalyticsTracking)
            {
                case ServiceType.HockeyApp:
                    HockeyManager.HockeyTrackEvent(eventName, properties);
                    break;
                case ServiceType.FireBase:
                    FirebaseManager.FirebaseLogEvent(eventName, properties);
                    break;
            }
        }

        public static void TrackAnaylticsEvent(string EventName, params string[][] stringdata)
        {
            var eventvlaues = new Dictionary<string, string>();
            for (var i = 0; i < stringdata.Length; i++)
            {
                // Each inner array gives the key at index 0 and the value at index 1. A repeated
                // key makes Dictionary.Add throw ArgumentException.
                eventvlaues.Add(stringdata[i][0], stringdata[i][1]);
            }
            TrackAnaylticsEvent(EventName, eventvlaues);
        }

        public static void TrackAnaylticsEvent(string eventName, string itemname, string itemvalue)
        {
            var properties = new Dictionary<string, string> {{itemname, itemvalue}};
            TrackAnaylticsEvent(eventName, properties);
        }

        public static void SetScreenView(Activity _activity, string _screenname )
        {
            switch (GameFlags.AnalyticsTracking )
            {
                // Hockey has no screen-view call here, so screen views are recorded only under
                // Firebase.
                case ServiceType.HockeyApp:
                    break;
                case ServiceType.FireBase:
                    FirebaseManager.SetScreenView(_activity, _screenname);
                    break;
            }
        }
    }
}
