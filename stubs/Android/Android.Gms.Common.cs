// Stand-in for Google Play services' Android.Gms.Common: a failed connection that nothing on this device can resolve.
using Android.App;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        // No sign-in screen is installed here to resolve a failure.
        public bool HasResolution { get { return false; } }

        public void StartResolutionForResult(Activity activity, int requestCode)
        {
        }
    }
}
