/*
 * Holds process-wide static settings that choose the crash and analytics services and their IDs;
 * AnalyticsEventLog reads them on every call.
 */
namespace AnalyticsWrapper
{
    public class GameFlags
    {
       
        static public string crashTrackingID = null;
        static public string analyticsTrackingID = null;

        //Default setup.
        static public ServiceType CrashTacking = ServiceType.AppCenter;
        static public ServiceType AnalyticsTracking = ServiceType.FireBase;

        internal static bool HasBeenInitialized = false;

        internal static bool DoNotSendEventsInDebug = true;

        /// <summary>
        /// Overwrites every setting at once. The debug flag parameter defaults to false, so calling
        /// this without it turns off the field's initial true.
        /// </summary>
        public static void SetUpAnalyticsWrapper(ServiceType _CrashTacking, ServiceType _AnalyticsTracking, string _crashTrackingID = "", string _analyticsTrackingID = "", bool _DoNotSendEventsInDebug = false)
        {
            CrashTacking = _CrashTacking;
            AnalyticsTracking = _AnalyticsTracking;
            crashTrackingID = _crashTrackingID;
            analyticsTrackingID = _analyticsTrackingID;
            DoNotSendEventsInDebug = _DoNotSendEventsInDebug;
        }
    }
}
