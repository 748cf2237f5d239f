// Stand-in for Xamarin.Android's Android.Content.PM: the app's label is a plain string, not a resource, and no
// other app (the Play Store's billing service included) is installed, so none can be launched.
using System.Collections.Generic;

namespace Android.Content.PM
{
    public class ApplicationInfo : Java.Lang.Object
    {
        public int LabelRes;
        public string NonLocalizedLabel = "";
    }

    public class PackageManager : Java.Lang.Object
    {
        public IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags)
        {
            return new List<ResolveInfo>();
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            return new Intent();
        }
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    public enum PackageInfoFlags
    {
        Services = 4
    }
}
