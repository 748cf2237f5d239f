// Stand-in for Xamarin.Android's Android.Views: a window whose view has an empty drawing cache.
namespace Android.Views
{
    public class Window
    {
        public View DecorView = new View();
    }

    public class View
    {
        public bool DrawingCacheEnabled;

        public Android.Graphics.Bitmap GetDrawingCache(bool autoScale)
        {
            return new Android.Graphics.Bitmap();
        }
    }
}
