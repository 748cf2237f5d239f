// Stand-in for Xamarin.Android's Android.Runtime.ResourceIdManager, which renumbers a library's resource ids at start;
// here no resources are packaged, so there is nothing to renumber; and the Java object marker with its cast.
// (PreserveAttribute is in Android/Runtime/.)
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public interface IJavaObject
    {
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return instance as TResult;
        }
    }
}
