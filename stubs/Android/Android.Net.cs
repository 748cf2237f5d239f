// Stand-in for Xamarin.Android's Android.Net: a Uri that keeps its text.
namespace Android.Net
{
    public class Uri
    {
        string uriString;

        public static Uri Parse(string uriString)
        {
            return new Uri { uriString = uriString };
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri { uriString = "file://" + file.ToString() };
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}
