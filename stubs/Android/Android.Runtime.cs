// Stand-in for Xamarin.Android's Android.Runtime.ResourceIdManager, which renumbers a library's resource ids at start;
// here no resources are packaged, so there is nothing to renumber. (PreserveAttribute is in Android/Runtime/.)
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
