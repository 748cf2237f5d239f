using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using BrasaVel.Notifications;

namespace BrasaVel.Notifications
{
    /// <summary>
    /// This class provides methods for use in scheduling local device notifications (defined as 1 device with a single user without networking).
    /// 
    /// To schedule a notification, use one of the methods with: RepeatUnit = RepeatType.None, and set a value in your notification id map for the identifier string to a value.
    /// To schedule a repeating notification, use a scheduling method with RepeatUnit != RepeatType.None.
    /// 
    /// It is recommended that you create a structure that holds your local notification id as a value, with the identifier string as the key, so that you can check for duplication 
    /// conditions, and if the alert is repeating, then you can check to see if it exists before creating a new one, which is a good practise.
    /// </summary>
    public class NotificationsManager
    {
        // The interfaces to the classes that deal with iOS and Android notifications are instantiated here.
        // These classes should not be called from anything external to this class. These classes can also be 
        // interfaced via the NotificationsManager class.
        #region Notification Data Structures
        // The RepeatType Interval determines what unit a repeating interval will be scheduled with. None means the notification will not repeat.
        // You can pass in 'Null' for the notificationsound parameter for the default device sound.
        public enum RepeatType { Minute, Hour, Day, Week, Month, Year, None };
        #endregion
        // This is the iOS Notification interface
        public static NotificationsIOS iosNotifications;
        // This is the Android Notification interface
        public static NotificationsAndroid androidNotifications;

        /// <summary>
        /// This is the constructor method for the Notification Manager that creates the iOS and Android interfaces.
        /// </summary>
        public NotificationsManager()
        {
            // The interfaces are static but assigned here. Each new manager replaces both for
            // every caller, and static use before any manager exists finds them null.
            iosNotifications = new NotificationsIOS();
            androidNotifications = new NotificationsAndroid();
        }

        /// <summary>
        /// Cancels every notification still scheduled.
        /// </summary>
        public void ClearAllNotifications()
        {
            androidNotifications.CancelAllNotifications(androidNotifications.GetAllNotifications().Select(n => n.androidID).ToArray());
        }


        /// <summary>
        /// Creates a single sounded notification with no specific time, but rather a time in seconds from right now.  The method properly converts this into
        /// UTC time for the device scheduler.  Nothing is scheduled unless RepeatUnit is RepeatType.None.
        /// </summary>
        /// <param name="heading">Text for the (noticably first on Android) portion of the notification.  Will be displayed in bold on Android, and concatenated with the body on iOS.</param>
        /// <param name="body">Contains the main body of the notification, that also constitutes the ticker text on Android.</param>
        /// <param name="secondsToFire">After how many seconds (literally) should the notification from the time the method is called.</param>
        /// <param name="NotificationsAreEnabled">Returns whether or not the necessary notification class is enabled on the device.</param>
        /// <param name="WillVibrate">False by default.</param>
        /// <param name="notificationsound">This should be gotten by calling game.SoundManager.GetSoundEffect(Enum) (the second overload - the Enum)
        /// and passing this in as the value for this parameter.  Null works correctly and this can
        /// be left as the default if no sound is desired for the notification.</param>
        /// <param name="UniqueIDForMessageType">A unique identifier specifying Notification message Type.  Useful for mapping with NotificationIDMap to maintain iva a map a unque
        /// id for this notification that would previsously be used for rescheduling purposes.</param>
        /// <param name="RepeatUnit">Specify the repeat type for this notification.  RepeatType.None means no repeat type is desired.</param>
        public void CreateLocalNotification(string heading, string body, int secondsToFire, out bool NotificationsAreEnabled, bool WillVibrate = false, SoundEffect notificationsound = null, int UniqueIDForMessageType = 0, RepeatType RepeatUnit = RepeatType.None)
        {
            // We always assume notifications are enabled unless explicitly handled
            NotificationsAreEnabled = true;

            // First, we take a snapshot of the current time. Now, the new method of passing in a seconds value from NOW, solves the problem of
            // device time not being properly set by the user, and thus alerts firing at the wrong time.
            DateTime nottime = DateTime.UtcNow;
            // Time is measured from the UTC clock at call time. A zero or negative secondsToFire
            // gives a time already reached, so the alarm fires at once.
            nottime = nottime.AddSeconds(secondsToFire);
            // Important thing to note on iOS ref: http://developer.xamarin.com/guides/cross-platform/application_fundamentals/local_notifications_ios/ in 5.1.1 Security section.
           if (RepeatUnit == RepeatType.None)
           {
            // Only non-repeating requests are passed on. For any other RepeatUnit nothing is
            // scheduled, and NotificationsAreEnabled is still true.
            this.CreateLocalNotification(heading, body, nottime, out NotificationsAreEnabled, WillVibrate, notificationsound, UniqueIDForMessageType, RepeatUnit);
           }
        }

        /// <summary>
        /// Creates a single or repeating sounded notification.
        /// </summary>
        /// <param name="heading">Text for the (noticably first on Android) portion of the notification.  Will be displayed in bold on Android, and concatenated with the body on iOS.</param>
        /// <param name="body">Contains the main body of the notification, that also constitutes the ticker text on Android.</param>
        /// <param name="TimeOfFire">When to fire the notification in GMT time (converts nicely to local time zones).</param>
        /// <param name="NotificationsAreEnabled">Returns whether or not the necessary notification class is enabled on the device.</param>
        /// <param name="WillVibrate">Whether or not the notificiation will vibrate, or have a glow (default false);</param>
        /// <param name="notificationsound">This should be gotten by calling game.SoundManager.GetSoundEffect(Enum) (the second overload - the Enum)
        /// and passing this in as the value for this parameter.  Null works correctly and this can
        /// be left as the default if no sound is desired for the notification.</param>
        /// <param name="UniqueIDForMessageType">A unique identifier specifying Notification message Type.  Useful for mapping with NotificationIDMap to maintain iva a map a unque
        /// id for this notification that would previsously be used for rescheduling purposes.</param>
        /// <param name="RepeatUnit">Specify the repeat type for this notification.  RepeatType.None means no repeat type is desired.  If repeat type is anything else,
        /// the notification will repeat every RepeatType.Unit, even if the app does not open.</param>
        public void CreateLocalNotification(string heading, string body, DateTime TimeOfFire, out bool NotificationsAreEnabled, bool WillVibrate = false, SoundEffect notificationsound = null, int UniqueIDForMessageType = 0, RepeatType RepeatUnit = RepeatType.Minute)
        {
            // Android method will return notifications enabled  = true immediately.
            androidNotifications.CreateNotification(heading, body, TimeOfFire, out NotificationsAreEnabled, notificationsound, UniqueIDForMessageType, RepeatUnit);
        }

        /// <summary>
        /// Creates a repeating notification.  Repeating notifications won't repeat in the off state i.e the app has been terminated by the user.
        /// </summary>
        /// <param name="heading">Text for the (noticably first on Android) portion of the notification.  Will be displayed in bold on Android, and concatenated with the body on iOS.</param>
        /// <param name="body">Contains the main body of the notification, that also constitutes the ticker text on Android.</param>
        /// <param name="secondsToFire">After how many seconds (literally) should the notification from the time the method is called.</param>
        /// <param name="NotificationsAreEnabled">Returns whether or not the necessary notification class is enabled on the device.</param>
        /// <param name="WillVibrate">Whether or not the notificiation will vibrate, or have a glow (default false);</param>
        /// <param name="notificationsound">This should be gotten by calling game.SoundManager.GetSoundEffect(Enum) (the second overload - the Enum)
        /// and passing this in as the value for this parameter.  Null works correctly and this can
        /// be left as the default if no sound is desired for the notification.</param>
        /// <param name="UniqueIDForMessageType">A unique identifier specifying Notification message Type.  Useful for mapping with NotificationIDMap to maintain iva a map a unque
        /// id for this notification that would previsously be used for rescheduling purposes.</param>
        /// <param name="RepeatUnit">Specify the repeat type for this notification.  RepeatType.None is not allowed here.  If repeat type is anything else,
        /// the notification will repeat every RepeatType.Unit, even if the app does not open.</param>
        public void CreateScheduledRepeatingLocalNotification(string heading, string body, int secondsToFire, out bool NotificationsAreEnabled, bool WillVibrate = false, SoundEffect notificationsound = null, int UniqueIDForMessageType = 0, RepeatType RepeatUnit = RepeatType.Minute)
        {
            NotificationsAreEnabled = true;

            // First, we take a snapshot of the current time. Now, the new method of passing in a seconds value from NOW, solves the problem of
            // device time not being properly set by the user, and thus alerts firing at the wrong time.
            DateTime nottime = DateTime.UtcNow;
            nottime = nottime.AddSeconds(secondsToFire);

            // Checked after the time is computed but before anything is scheduled, so a None
            // request leaves no alarm behind.
            if (RepeatUnit == RepeatType.None)
            {
                throw new Exception("Create Non Repeating Notification Instead");
            }
            // The DateTime overload defaults RepeatUnit to Minute, while the seconds overload
            // defaults to None. Omitting it on the DateTime overload therefore repeats every
            // minute. Calls reach only the Android interface; the iOS one is never used.
            this.CreateLocalNotification(heading, body, nottime, out NotificationsAreEnabled, WillVibrate, notificationsound, UniqueIDForMessageType, RepeatUnit);
        }
        #region Get Local Schedule Notifications
        /// <summary>
        /// Gets all scheduled NotificationsAlerts that were created by the client contained in a list of SpringNotification structures.
        /// </summary>
        /// <returns>Returns a list of SpringNotification structures containing all local notifications.</returns>
        public List<SpringNotification> GetAllScheduledLocalNotifications()
        {
                return androidNotifications.GetAllNotifications();
        }
        #endregion
        #region Cancel Specific Local Notification
        /// <summary>
        /// Cancels the scheduled notification whose NotificationID is this string.
        /// </summary>
        public void CancelSpecifcNotifications(string index)
        {
            foreach (SpringNotification notification in androidNotifications.GetAllNotifications())
            {
                if (notification.NotificationID == index)
                {
                    androidNotifications.CancelSpecificNotification(notification.androidID);
                }
            }
        }
        #endregion
    }
    #region DATA STRUCTURES
    /// <summary>
    /// Plain data holder. Sound and Action stay null and NotificationTimer stays DateTime.MinValue
    /// until set.
    /// </summary>
    public class SpringNotification
    {
        public string Title; // only applicable to Android devices - does nothing on iOS
        public string Message;
        public string Action; // only applicable to iOS devices - does nothing on Android
        public string Sound;
        public DateTime NotificationTimer;
        /// <summary>
        /// A string ID alongside the int androidID, matching the string and int IDs the two
        /// platform classes accept.
        /// </summary>
        public string NotificationID;
        public int androidID;

        public SpringNotification()
        {
            this.Title = "Default Title";
            this.Message = "Default Message";
            this.NotificationID = "DefaultID";
            // 0 is also the ID OnReceive falls back to when a broadcast carries no identifier.
            this.androidID = 0;
            
        }
    }
    #endregion
}
