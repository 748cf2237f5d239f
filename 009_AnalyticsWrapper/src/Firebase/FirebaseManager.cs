/*
 * Keeps one static Firebase Analytics instance. Init must run first to create and configure it;
 * after that, screen names and events with string parameters are sent through it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Tasks;
using Firebase.Analytics;

namespace AnalyticsWrapper.Firebase
{
	class FirebaseManager
	{
		static FirebaseAnalytics mfirebaseanalytics;

		public static void Init(Context _context)
        {
			mfirebaseanalytics = FirebaseAnalytics.GetInstance(_context);
			mfirebaseanalytics.SetAnalyticsCollectionEnabled(true);
			// The value is in milliseconds, so a session counts only after 20 seconds.
			mfirebaseanalytics.SetMinimumSessionDuration(20000);
			Task t = mfirebaseanalytics.AppInstanceId;
			Console.WriteLine("[FIREBASE] INIT!");
		}
		public static void SetScreenView(Android.App.Activity _activity, string _screenname)
		{
			mfirebaseanalytics.SetCurrentScreen(_activity, _screenname, null);
		}
		public static void FirebaseLogEvent(string eventName, Dictionary<string, string> item)
		{
			Android.OS.Bundle bundle = new Android.OS.Bundle();
			// Each entry becomes a string parameter; a null dictionary throws here.
			foreach (KeyValuePair<string, string> i in item)
			{
				bundle.PutString(i.Key, i.Value);
			}
			mfirebaseanalytics.LogEvent(eventName, bundle);
		}

    }
}
