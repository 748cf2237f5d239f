// Stands in for Xamarin.Android's Android.Content namespace: only the members the code calls.
// A context here has no resources and finds no service to bind (the Play Store is not installed), and intents
// carry only the extras put into them. Starting an activity does nothing; the system services are inert managers.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";

        public ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();

        /// <summary>
        /// The app's package name: empty unless a test sets it.
        /// </summary>
        public string PackageName { get; set; } = "";

        public Context ApplicationContext { get { return Android.App.Application.Context; } }

        public PackageManager PackageManager { get; } = new PackageManager();

        public Java.Lang.Object GetSystemService(string name)
        {
            if (name == AlarmService)
            {
                return new Android.App.AlarmManager();
            }
            if (name == NotificationService)
            {
                return new Android.App.NotificationManager();
            }
            return null;
        }

        public void StartActivity(Intent intent)
        {
            // No other screen is installed here.
        }

        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            return false;
        }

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

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864,
        NewTask = 268435456,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        private readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; set; }

        public Intent(Context context, Type type)
        {
        }

        public Intent SetPackage(string packageName)
        {
            return this;
        }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { return this; }
        public Intent AddFlags(ActivityFlags flags) { return this; }
        public Intent PutExtra(string name, string[] value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, Android.Net.Uri value) { extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent();
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            object value;
            return extras.TryGetValue(name, out value) ? value as string : null;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            object value;
            return extras.TryGetValue(name, out value) && value is int ? (int)value : defaultValue;
        }

        public bool HasExtra(string name)
        {
            return extras.ContainsKey(name);
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            object value;
            return extras.TryGetValue(name, out value) ? value as Java.Lang.Object : null;
        }
    }

    public class IntentSender : Java.Lang.Object
    {
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, Android.OS.IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public enum Bind
    {
        AutoCreate = 1
    }

    public enum TrimMemory
    {
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled;
    }
}
