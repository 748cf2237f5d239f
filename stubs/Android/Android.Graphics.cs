// Stand-in for Xamarin.Android's Android.Graphics: a bitmap is only handed on.
namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }
}
