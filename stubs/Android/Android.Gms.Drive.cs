// Stand-in for Google Play services' Android.Gms.Drive: only the API and scope a client asks for.
using Android.Gms.Common.Apis;

namespace Android.Gms.Drive
{
    public class DriveClass
    {
        public static readonly Api API = new Api();
        public static readonly Scope ScopeAppfolder = new Scope();
    }
}
