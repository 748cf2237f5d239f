/*
 * Starts crash reporting, analytics and, optionally, ANR watching from the settings in GameFlags.
 * It records the start time, starts the services named by the crash and analytics settings without
 * starting App Center or HockeyApp twice, then sets GameFlags.HasBeenInitialized.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;

using AnalyticsWrapper.MicrosoftAppCenter;
using AnalyticsWrapper.Hockey;
using AnalyticsWrapper.Firebase;
using AnalyticsWrapper.ANRWatchdog;

namespace AnalyticsWrapper
{
	public class AnalyticsInit
	{
        /// <summary>
        /// UTC time of the latest initialization call; it is reset each time the method runs.
        /// </summary>
        internal static DateTime startTime;

        public static void InitializeAnalyticsWrapper(Context _context, Activity _activity, bool enableANRWatching)
        {
            startTime = DateTime.UtcNow;
            bool isAppCenterInit = false;

            // When both settings name App Center, one call enables both features with the
            // crash-tracking ID, and the flag stops the switches below from initializing it again.
            if (GameFlags.CrashTacking == ServiceType.AppCenter && GameFlags.AnalyticsTracking == ServiceType.AppCenter)
            {
                AppCenterManager.Singleton.Initialize(_context, GameFlags.crashTrackingID, enableAnalytics: true, enableCrashes: true);
                isAppCenterInit = true;
            }

            switch (GameFlags.CrashTacking)
            {
                case ServiceType.None:
                break;

                case ServiceType.HockeyApp:
                HockeyManager.InitHockey(_activity, GameFlags.crashTrackingID);
                break;

                case ServiceType.AppCenter:
                // Crash-only App Center start, used when analytics goes to another service.
                if (!isAppCenterInit)
                { AppCenterManager.Singleton.Initialize(_context, GameFlags.crashTrackingID, true, false); }
                break;

                default:
                break;
            }

            switch (GameFlags.AnalyticsTracking)
            {
                case ServiceType.None:
                break;

                case ServiceType.FireBase:
                FirebaseManager.Init(_context);
                break;

                case ServiceType.HockeyApp:
                // If HockeyApp was already started for crashes with the crash ID, the analytics ID
                // is ignored rather than starting Hockey twice.
                if (GameFlags.CrashTacking != ServiceType.HockeyApp)
                {
                    HockeyManager.InitHockey(_activity, GameFlags.analyticsTrackingID);
                }
                break;

                case ServiceType.AppCenter:
                if (!isAppCenterInit)
                { AppCenterManager.Singleton.Initialize(_context, GameFlags.analyticsTrackingID, false, true); }
                break;

                default:
                break;
            }

            if(enableANRWatching == true)
            {
                ANRWatchDogManager.Init();
            }

            GameFlags.HasBeenInitialized = true;
        }
    }
}
