// Stand-in for Xamarin.Android's Android.Graphics: a bitmap is only handed on; it holds no pixels,
// so compressing it writes nothing.
using System.IO;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat
        {
            Jpeg,
        }

        public static Bitmap CreateBitmap(Bitmap source)
        {
            return new Bitmap();
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            return false;
        }
    }
}
