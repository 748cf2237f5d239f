// Stand-in for the Firebase Analytics binding: nothing is uploaded; the logged events stay in LoggedEvents.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Tasks;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        private static FirebaseAnalytics instance;

        public readonly List<KeyValuePair<string, Bundle>> LoggedEvents = new List<KeyValuePair<string, Bundle>>();
        public string CurrentScreen;

        public static FirebaseAnalytics GetInstance(Context context)
        {
            if (instance == null)
            {
                instance = new FirebaseAnalytics();
            }
            return instance;
        }

        public void SetAnalyticsCollectionEnabled(bool enabled)
        {
        }

        public void SetMinimumSessionDuration(long milliseconds)
        {
        }

        // The id would come from Firebase's servers, so the task never completes.
        public Task AppInstanceId { get { return new Task(); } }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
            CurrentScreen = screenName;
        }

        public void LogEvent(string name, Bundle parameters)
        {
            LoggedEvents.Add(new KeyValuePair<string, Bundle>(name, parameters));
        }
    }
}
