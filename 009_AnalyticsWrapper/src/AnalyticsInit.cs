/*
 * Starts crash and analytics services as chosen by GameFlags, then optionally starts ANR watching
 * and marks GameFlags as initialized. When both crash and analytics are set to AppCenter, one
 * AppCenter call with both flags true covers them. Otherwise each service is started on its own.
 */
using System;
using AnalyticsWrapper.MicrosoftAppCenter;
using AnalyticsWrapper;
using AnalyticsWrapper.Firebase;


namespace AnalyticsWrapper
{
    public class AnalyticsInit
    {
        internal static DateTime startTime;
        public static void InitializeAnalyticsWrapper(Android.Content.Context _context, Android.App.Activity _activity, bool enableANRWatching)
        {
            // Recorded in UTC again on every call.
            startTime = DateTime.UtcNow;

            bool hasTracked = false;

            if (GameFlags.CrashTacking == ServiceType.AppCenter && GameFlags.AnalyticsTracking == ServiceType.AppCenter)
            {
                AppCenterManager.Singleton.Initialize(_context, GameFlags.crashTrackingID, true, true);
                hasTracked = true;
            }
            else
            {
                if(GameFlags.CrashTacking == ServiceType.AppCenter && !hasTracked)
                {
                    // Uses the crash tracking ID with flags true, false, the reverse of the
                    // analytics-only call below.
                    AppCenterManager.Singleton.Initialize(_context, GameFlags.crashTrackingID, true, false);
                }

                switch (GameFlags.AnalyticsTracking)
                {
                    case ServiceType.FireBase:
                        FirebaseManager.Init(_context);
                        break;
                    // HockeyApp analytics starts nothing here.
                    case ServiceType.HockeyApp:
                        break;
                    case ServiceType.AppCenter:
                        if (!hasTracked)
                        {
                            AppCenterManager.Singleton.Initialize(_context, GameFlags.analyticsTrackingID, false, true);
                           
                        }
                        break;
                }
            }

            if (enableANRWatching)
            {
                ANRWatchdog.ANRWatchDogManager.Init();
            }

            // Set last, after the chosen services and the watchdog have been started.
            GameFlags.HasBeenInitialized = true;
        }
    }
}
