/*
 * Names analytics services; None is -1, so Count equals three, the service total.
 */
namespace AnalyticsWrapper
{
    public enum ServiceType
    {
        None = -1,

        HockeyApp,

        FireBase,

        AppCenter,

        Count
    }
}
