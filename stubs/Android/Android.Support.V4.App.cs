// Stand-in for the Android Support v4 library's Android.Support.V4.App: a notification builder
// that builds nothing.
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public class NotificationCompat
    {
        public class Builder
        {
            public Builder(Context context)
            {
            }

            public Builder SetAutoCancel(bool autoCancel) { return this; }
            public Builder SetContentIntent(PendingIntent intent) { return this; }
            public Builder SetContentTitle(string title) { return this; }
            public Builder SetContentText(string text) { return this; }
            public Builder SetDefaults(int defaults) { return this; }
        }
    }
}
