/*
 * Reports app-not-responding events to analytics. Init starts a watchdog with a 5000 ms timeout
 * that calls the listener, and the listener sends the error text, cut to 100 characters, with
 * whole seconds elapsed since AnalyticsInit.startTime.
 */
using Android.OS;
using Java.Lang;
using System;
using System.Collections.Generic;
using Xamarin.ANRWatchDog;

namespace AnalyticsWrapper.ANRWatchdog
{
    public class MyANRListener : ANRWatchDog.IANRListener
    {
        public void OnAppNotResponding(ANRError error)
        {
            Dictionary<string, string> ParameterData = new Dictionary<string, string>();
            
            string errorText = error.ToString();
            // Math.Min keeps Substring from throwing when the error text is shorter than 100
            // characters.
            ParameterData.Add("ANR error", errorText.Substring(0, System.Math.Min(100, errorText.Length)));
            TimeSpan duration = DateTime.UtcNow - AnalyticsInit.startTime;
            // The cast drops the fraction, so 90.7 seconds is sent as "90".
            ParameterData.Add("PlayDuration", ((long)duration.TotalSeconds).ToString());

            AnalyticsEventLog.TrackAnaylticsEvent("ANRWatchDog", ParameterData);
        }
    }

    class ANRWatchDogManager
    {
        static ANRWatchDog watchdog;
        static MyANRListener listener;

        public static void Init()
        {
            watchdog = new ANRWatchDog(5000);
            listener = new MyANRListener();
            watchdog.SetANRListener(listener);
            watchdog.SetReportAllThreads();
            watchdog.SetIgnoreDebugger(true);
            watchdog.Start();
        }
    }
}
