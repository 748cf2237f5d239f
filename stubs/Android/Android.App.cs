// Stands in for Xamarin.Android's Android.App namespace: only the members the code calls.
// An activity here opens no other screen and shows no dialog.
using System;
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
    /// Only the store makes these, and no store is installed here.
    /// </summary>
    public class PendingIntent : Java.Lang.Object
    {
        public IntentSender IntentSender { get; private set; }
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
}
