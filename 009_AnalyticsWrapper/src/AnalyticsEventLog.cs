/*
 * Sends analytics events and screen views to whichever service GameFlags.AnalyticsTracking selects
 * at the moment of each call. The two convenience overloads of TrackAnaylticsEvent build a string
 * dictionary from their arguments and pass it to the dictionary overload, which alone chooses the
 * service. No state is kept here, so changing GameFlags between calls redirects later events.
 */
using System.Collections.Generic;

using Android.Graphics;
using Android.App;

namespace AnalyticsWrapper
{
    public class AnalyticsEventLog
    {
        /// <summary>
        /// Routes by GameFlags.AnalyticsTracking at call time. Any unlisted value drops the event
        /// without error.
        /// </summary>
        public static void TrackAnaylticsEvent(string eventName, Dictionary<string, string> properties)
        {
            switch (GameFlags.AnalyticsTracking)
            {
                case ServiceType.FireBase:                      
                    {
                        AnalyticsWrapper.Firebase.FirebaseManager.FirebaseLogEvent(eventName, properties);
                        break;
                    }
                case ServiceType.AppCenter:
                    {                        
                        AnalyticsWrapper.MicrosoftAppCenter.AppCenterManager.Singleton.TrackAnalyticsEvent(eventName, properties);
                        break;
                    }
                case ServiceType.HockeyApp:
                    {
                        AnalyticsWrapper.Hockey.HockeyManager.HockeyTrackEvent(eventName, properties);
                        break;
                    }
            }
        }

        /// <summary>
        /// Each inner array gives a key at index 0 and a value at index 1, and extra elements are
        /// ignored; for example ["level","3"],["mode","hard"] becomes a two-entry dictionary. A
        /// repeated key makes Dictionary.Add throw, so that event is never sent.
        /// </summary>
        public static void TrackAnaylticsEvent(string EventName, params string[][] stringdata)
        {

            Dictionary<string, string> firebasedic = new Dictionary<string, string>();

            for (int aa = 0; aa < stringdata.Length; aa++)
            {
                firebasedic.Add(stringdata[aa][0], stringdata[aa][1]);
            }

            TrackAnaylticsEvent(EventName, firebasedic);

        }

        public static void TrackAnaylticsEvent(string eventName, string itemname, string itemvalue)
        {
            Dictionary<string, string> firebasedic = new Dictionary<string, string>();
            firebasedic.Add(itemname, itemvalue);
            TrackAnaylticsEvent(eventName, firebasedic);
        }

        /// <summary>
        /// Only Firebase has a screen-view hook here, so with any other selected service this call
        /// does nothing.
        /// </summary>
        public static void SetScreenView(Activity _activity, string _screenname)
        {
            switch (GameFlags.AnalyticsTracking)
            {
                case ServiceType.FireBase:
                    {
                        AnalyticsWrapper.Firebase.FirebaseManager.SetScreenView(_activity, _screenname);
                        break;
                    }
            }
        }
    }
}
