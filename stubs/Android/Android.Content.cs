// Stands in for Xamarin.Android's Android.Content namespace: only the members the code calls.
// A context here has no resources, and intents carry no extras.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();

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

        public string GetString(int resId)
        {
            // No resources are packed here.
            throw new KeyNotFoundException("Resource ID #0x" + resId.ToString("x"));
        }
    }

    public class Intent : Java.Lang.Object
    {
        private readonly Dictionary<string, Java.Lang.Object> extras = new Dictionary<string, Java.Lang.Object>();

        public bool HasExtra(string name)
        {
            return extras.ContainsKey(name);
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            Java.Lang.Object value;
            return extras.TryGetValue(name, out value) ? value : null;
        }
    }
}
