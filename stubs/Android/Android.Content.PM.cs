// Stand-in for Xamarin.Android's Android.Content.PM: the app's label is a plain string, not a resource.
namespace Android.Content.PM
{
    public class ApplicationInfo : Java.Lang.Object
    {
        public int LabelRes;
        public string NonLocalizedLabel = "";
    }
}
