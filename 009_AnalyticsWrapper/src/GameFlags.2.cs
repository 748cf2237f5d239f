/*
 * Holds process-wide static settings that choose the crash and analytics services. Call
 * SetUpAnalyticsWrapper before tracking any events; otherwise AnalyticsTracking keeps the enum
 * default, HockeyApp, which is member 0.
 */
namespace AnalyticsWrapper
{
	public enum ServiceType
	{
		HockeyApp,
		FireBase,
		None
	}

	public class GameFlags {
		public static ServiceType CrashTacking;
		public static ServiceType AnalyticsTracking;
		public static string crashTrackingID ;
		public static string analyticsTrackingID ;
		internal static bool HasBeenInitialized ;

		public static void SetUpAnalyticsWrapper(ServiceType _CrashTacking,ServiceType _AnalyticsTracking,string _crashTrackingID = "",string _analyticsTrackingID = "" )
		{
			CrashTacking = _CrashTacking;
			AnalyticsTracking = _AnalyticsTracking;
			crashTrackingID = _crashTrackingID;
			analyticsTrackingID = _analyticsTrackingID;
		}

	}


}
