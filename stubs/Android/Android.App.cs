// Stands in for Xamarin.Android's Android.App namespace: only the members the code calls.
// An activity here opens no other screen and shows no dialog; alarms and notifications are
// accepted and never fire; a posted notification is only listed (NotificationManager.NotifiedIds).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    public class Application : Context
    {
        /// <summary>
        /// The app's context; on this machine its files live under the user's local data folder.
        /// </summary>
        public static Android.Content.Context Context = new Android.Content.Context();
    }

    public class Activity : Context
    {
        private static readonly Application application = new Application();

        public Application Application { get { return application; } }

        public Android.Views.Window Window = new Android.Views.Window();

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // No other screen is installed, so no result ever comes back.
        }

        public void FinishAffinity()
        {
            // No other activity of this task is open, so there is nothing else to finish.
        }

        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, int flagsMask, int flagsValues, int extraFlags)
        {
            // No other screen is installed, so no result ever comes back.
        }
    }

    public abstract class Service : Context
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual void OnTrimMemory(TrimMemory level)
        {
        }
    }

    /// <summary>
    /// Only the store makes these with an IntentSender, and no store is installed here; alarms and
    /// notifications get plain ones.
    /// </summary>
    public class PendingIntent : Java.Lang.Object
    {
        public IntentSender IntentSender { get; private set; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent();
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent();
        }
    }

    public class AlertDialog : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title) { return this; }
            public Builder SetMessage(string message) { return this; }
            public Builder SetNegativeButton(string text, EventHandler handler) { return this; }
            public Builder SetNeutralButton(string text, EventHandler handler) { return this; }
            public Builder SetPositiveButton(string text, EventHandler handler) { return this; }

            public AlertDialog Create()
            {
                return new AlertDialog();
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
    }

    public enum AlarmType
    {
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    public class AlarmManager : Java.Lang.Object
    {
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
        }

        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
        }

        public void Cancel(PendingIntent operation)
        {
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// The ids of the notifications posted in this process, which no screen shows.
        /// </summary>
        public static readonly List<int> NotifiedIds = new List<int>();

        public void Notify(int id, Notification notification)
        {
            NotifiedIds.Add(id);
        }
    }

    [Flags]
    public enum NotificationDefaults
    {
        Vibrate = 2,
    }

    public class Notification : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder SetSmallIcon(int icon) { return this; }
            public Builder SetContentTitle(string title) { return this; }
            public Builder SetContentText(string text) { return this; }
            public Builder SetPriority(int priority) { return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { return this; }
            public Builder SetContentIntent(PendingIntent intent) { return this; }
            public Builder SetAutoCancel(bool autoCancel) { return this; }
            public Builder SetSound(Android.Net.Uri sound) { return this; }

            public Notification Build()
            {
                return new Notification();
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }
    }
}
