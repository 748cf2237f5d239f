// Stands in for Xamarin.Android's Android.Content namespace: only the members the code calls.
using System;
using System.IO;

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// The app's own folder of external files (of one type when type is not null), made if
        /// missing: here a folder under the user's local data folder.
        /// </summary>
        public Java.IO.File GetExternalFilesDir(string type)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AndroidStubs", "files", type ?? "");
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }
}
