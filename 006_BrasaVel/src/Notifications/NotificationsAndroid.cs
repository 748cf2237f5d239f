using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Media;
using Android.Net;
using Microsoft.Xna.Framework.Audio;
using BrasaVel.Notifications;

namespace BrasaVel.Notifications
{
    #region ANDROID NOTIFICATION CLASS
    /// <summary>
    /// This is the class that deals with all the notifications.  It must derive from BroadcastReciever, 
    /// </summary>
    [BroadcastReceiver(Enabled = true)]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
    public class NotificationsAndroid : Android.Content.BroadcastReceiver
    {
        // The notifications scheduled through this instance, one per ID as the alarms hold them.
        List<SpringNotification> scheduledNotifications = new List<SpringNotification>();

        // Builds the broadcast that later reaches OnReceive. The request code is the notification
        // ID and UpdateCurrent is set, so a second call with the same ID replaces the pending
        // intent's extras instead of adding another. Android ignores extras when matching intents,
        // which is how a cancel with empty text still finds it.
        private PendingIntent AlarmPendingIntent(string heading, string body, int uniqueIDForMessageType, SoundEffect soundEffect )
        {
  
            Intent AlarmIntent = new Intent(Android.App.Application.Context, typeof(NotificationsAndroid));
            AlarmIntent.PutExtra("body", body);
            AlarmIntent.PutExtra("heading", heading);
            AlarmIntent.PutExtra("identifier", uniqueIDForMessageType);

            // "none" marks a null sound. OnReceive then falls back to the device's default
            // notification sound.
            if (soundEffect == null)
            {
                AlarmIntent.PutExtra("useSound", "none");
            }
            else
            {
                // SoundEffect.Name must match a file under res/raw, because OnReceive builds the
                // sound URI from it.
                AlarmIntent.PutExtra("useSound", soundEffect.Name);
            }
            return PendingIntent.GetBroadcast(Android.App.Application.Context, uniqueIDForMessageType, AlarmIntent, PendingIntentFlags.UpdateCurrent);
        }

        // Runs when an alarm fires and posts the notification. The boot broadcast carries no
        // notification, so nothing is posted for it.
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == Intent.ActionBootCompleted)
            {
                return;
            }
            var notificationManager = (NotificationManager)Android.App.Application.Context.GetSystemService(Android.App.Application.NotificationService);

            Intent mainIntent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
            // When the notification is tapped, ClearTop reuses the running game activity instead
            // of stacking a new one.
            mainIntent.AddFlags(ActivityFlags.ClearTop);
            PendingIntent pIntent = PendingIntent.GetActivity(context, intent.GetIntExtra("identifier", 0), mainIntent, PendingIntentFlags.UpdateCurrent);

            var notificationBuilder = new Notification.Builder(Android.App.Application.Context)
                                            .SetSmallIcon(17301651)
                                            .SetContentTitle(intent.GetStringExtra("heading"))
                                            .SetContentText(intent.GetStringExtra("body"))
                                            .SetPriority(-1)
                                            .SetDefaults(NotificationDefaults.Vibrate)
                                            .SetContentIntent(pIntent)
                                            .SetAutoCancel(true);

            if (intent.GetStringExtra("useSound") == "none")
            {
                notificationBuilder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
            }
            else
            {
                notificationBuilder.SetSound(Android.Net.Uri.Parse("android.resource://" + context.PackageName + "/raw/" + intent.GetStringExtra("useSound")));
            }

            Notification not = notificationBuilder.Build();
            // Posting again with the same ID replaces the shown notification rather than adding a
            // second one.
            notificationManager.Notify(intent.GetIntExtra("identifier", 0), not);
        }



        #region notification methods
        /// <summary>
        /// Schedules a localNotification. Either one time to fire, or repeating, depending on the value of the RepeatType.
        /// </summary>
        /// <param name="heading">The heading of the Notification</param>
        /// <param name="body">The body of the text, and the ticker text for the notification bar</param>
        /// <param name="dateTime">The time (in GMT) when the NotificationAlert should fire.</param>
        /// <param name="soundEffect">The sound to play when the Notification fires.</param>
        /// <param name="uniqueIDForMessageType">A unique int that identifies this notification.</param>
        /// <param name="repeatType">Specifies whether the notification is non-repeating, or on what schedule is should repeat.</param>
        public void CreateNotification(string heading, string body, DateTime dateTime, out bool notificationsEnabled, SoundEffect soundEffect, int uniqueIDForMessageType, NotificationsManager.RepeatType repeatType)
        {
            notificationsEnabled = true;

            // dateTime must be UTC, because its ticks are compared with DateTime.UtcNow. A local
            // time would be off by the zone offset. A past time gives a negative delay, and
            // Android fires such alarms right away.
            long scheduledTime = dateTime.Ticks;

            TimeSpan timeUntilFire = new TimeSpan(scheduledTime - DateTime.UtcNow.Ticks);

            PendingIntent pendingIntent = AlarmPendingIntent(heading, body, uniqueIDForMessageType, soundEffect);
            AlarmManager alarmManager = (AlarmManager)Android.App.Application.Context.GetSystemService(Android.App.Application.AlarmService);
            NotificationManager notificationManager = Android.App.Application.Context.GetSystemService(Android.App.Application.NotificationService) as NotificationManager;

            var builder = new NotificationCompat.Builder(Android.App.Application.Context)
                        .SetAutoCancel(true)
                        .SetContentIntent(pendingIntent)
                        .SetContentTitle(heading)
                        .SetContentText(body)
                        .SetDefaults(-1); // use default vibrate, light, sound

            if (repeatType == NotificationsManager.RepeatType.None)
            {
                // Elapsed-realtime alarms ignore wall-clock changes. The Wakeup variant fires even
                // while the device sleeps.
                alarmManager.Set(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + (long)timeUntilFire.TotalMilliseconds, pendingIntent);
                
                // using notificationManager.Notify(uniqueIDForMessageType, notification); works for immediate firing notifications.
                // However, it doesn't work properly for scheduled notifications, so it is scheduled with the Android system instead.

            }
            else
            {
                long repeatTime = 0;

                switch (repeatType)
                {
                    case NotificationsManager.RepeatType.Minute:
                        // Intervals are in milliseconds.
                        repeatTime = 60 * 1000;
                        break;
                    case NotificationsManager.RepeatType.Hour:
                        repeatTime = 60 * 60 * 1000;
                        break;
                    case NotificationsManager.RepeatType.Day:
                        repeatTime = 24 * 60 * 60 * 1000;
                        break;
                    case NotificationsManager.RepeatType.Week:
                        // 604,800,000 ms still fits in an int.
                        repeatTime = 7 * 24 * 60 * 60 * 1000;
                        break;
                    case NotificationsManager.RepeatType.Month:
                        // The long suffix is needed from here on. 30 days is 2,592,000,000 ms,
                        // which is above the int maximum of 2,147,483,647.
                        repeatTime = 30L * 24 * 60 * 60 * 1000; // funky 30 day hack to track a full calendar month. 
                        break;
                    case NotificationsManager.RepeatType.Year:
                        repeatTime = 365L * 24 * 60 * 60 * 1000;
                        break;
                    default:
                        // None never reaches this point. Any value outside the listed cases
                        // throws.
                        throw new Exception("ENUM TYPE FOR REPEATING NOTIFICATION INVALID");
                }

                // This non-wakeup alarm waits until the device is awake, and the system may shift
                // each repeat.
                alarmManager.SetInexactRepeating(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + (long)timeUntilFire.TotalMilliseconds, repeatTime, pendingIntent);
            }
            scheduledNotifications.RemoveAll(n => n.androidID == uniqueIDForMessageType);
            scheduledNotifications.Add(new SpringNotification { Title = heading, Message = body, Sound = soundEffect == null ? null : soundEffect.Name, NotificationTimer = dateTime, NotificationID = uniqueIDForMessageType.ToString(), androidID = uniqueIDForMessageType });
        }

        /// <summary>
        /// Cancels a specific Notification
        /// </summary>
        /// <param name="androidID">The id of the alert to remove.</param>
        public void CancelSpecificNotification(int androidID)
        {
            AlarmManager alarmManager = (AlarmManager)Android.App.Application.Context.GetSystemService(Android.App.Application.AlarmService);
            // Only the ID has to match the scheduled intent; the empty text and null sound play no
            // part in matching. Cancelling does not remove a notification already on screen.
            var intentToDelete = AlarmPendingIntent("", "", androidID, null);
            alarmManager.Cancel(intentToDelete);
            scheduledNotifications.RemoveAll(n => n.androidID == androidID);
        }

        public void CancelAllNotifications(int[] allNotificationIDs)
        {
            foreach (int androidID in allNotificationIDs)
            {
                CancelSpecificNotification(androidID);
            }
        }
        #endregion
        #region New Global Schedule Local Notification Methods
        /// <summary>
        /// Gets all scheduled NotificationsAlerts that were created by the client.
        /// </summary>
        /// <returns>Returns a list of NotificationsAlert structures containing all local notifications.</returns>
        public List<SpringNotification> GetAllNotifications()
        {
            List<SpringNotification> scheduledLocalNotifications = new List<SpringNotification>(scheduledNotifications);

            return scheduledLocalNotifications;
        }
        #endregion
    }
    #endregion
}
