// Stands in for Xamarin.Android's Java.IO namespace: only the members the code calls.
namespace Java.IO
{
    public class File
    {
        public string Path { get; }
        public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }

        public File(string path)
        {
            Path = path;
        }
    }
}
