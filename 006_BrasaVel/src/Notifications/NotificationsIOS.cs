using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using BrasaVel.Notifications;

namespace BrasaVel.Notifications
{
    #region IOS NOTIFICATION CLASS
    /// <summary>
    /// iOS counterpart: every method returns at once, nothing is scheduled or cancelled, and
    /// callers get fixed results.
    /// </summary>
    public class NotificationsIOS
    {
        /// <summary>
        /// Checks if the Device has a Notification class on it.
        /// </summary>
        public bool CheckIfNotificationEnabled()
        {
            // Always true, whatever the device settings are.
            return true;
        }

        #region Creating Notification Methods
        private void CreateNotification(string heading, string body, DateTime TimeOfNotifacation, SoundEffect notificationsound = null, int UniqueIDForMessageType = 0, NotificationsManager.RepeatType RepeatInterval = NotificationsManager.RepeatType.Year)
        {

        }

        /// <summary>
        /// Schedules a localNotification. Either non-repeating, or repeating, depending on the value of the RepeatType.
        /// </summary>
        /// <param name="heading">The heading, and body of text for the actual notification.</param>
        /// <param name="body">The ticker displayed at the top in Android.  On iOS, the heading is not shown so it is concatenated with the body text.</param>
        /// <param name="TimeOfNotifacation">The time (in GMT) when the NotificationAlert should fire.</param>
        /// <param name="notificationsound">The sound to play when the Notification fires. Specify 'null' for the system default sound.</param>
        /// <param name="UniqueIDForMessageType">A unique int that identifies this notification.</param>
        /// <param name="RepeatType">Specifies whether the notification is non-repeating, or on what schedule is should repeat.</param>
        /// <param name="NotificationsAreEnabled">Returns whether or not the notification classes are enabled by specific platform.</param> 
        public void CreateLocalNotification(string heading, string body, DateTime TimeOfNotifacation, out bool NotificationsAreEnabled, SoundEffect notificationsound = null, int UniqueIDForMessageType = 0, NotificationsManager.RepeatType RepeatType = NotificationsManager.RepeatType.Minute)
        {
            // Reports notifications as enabled without scheduling anything. The default repeat
            // here is Minute.
            NotificationsAreEnabled = true;
        }
        #endregion
        #region Cancel Notification Methods
        /// <summary>
        /// Cancels a specific Notification
        /// </summary>
        /// <param name="id">The id of the alert to remove.</param>
        public void CancelSpecificNotification(string id)
        {
        }

        public void ClearAllNotifications()
        {
        }
        #endregion
        #region New Schedule Local Notification Methods
        /// <summary>
        /// Gets all scheduled NotificationsAlerts that were created by the client.
        /// </summary>
        /// <returns>Returns a list of NotificationsAlert structures containing all local notifications.</returns>
        public List<SpringNotification> GetAllNotifications()
        {
            // Returns a new empty list on every call.
            List<SpringNotification> scheduledLocalNotifications = new List<SpringNotification>();

            return scheduledLocalNotifications;
        }
        #endregion
    }
    #endregion
}
