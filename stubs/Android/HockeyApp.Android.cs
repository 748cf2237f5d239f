// Stand-in for the HockeyApp SDK's crash manager: no crash was ever recorded here, so there is nothing to send.
namespace HockeyApp.Android
{
    public class CrashManager
    {
        public static void Register(global::Android.Content.Context context, string appIdentifier)
        {
        }
    }
}
