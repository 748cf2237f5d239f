/*
 * Holds one notification's text. The FriendNotOnSpringServer type appends a fixed sentence
 * directly after the given text.
 */
namespace TRC_Helper.Notifications {
	public class NotificationInfo {
		public string MainText;

		public NotificationInfo(string _MainText, NotificationType type = NotificationType.Generic) {
			MainText = _MainText;

			if (type == NotificationType.FriendNotOnSpringServer) {
				MainText += " has not played any aldezo games, and is not registered on our server. please try again later";
			}
		}
	}
}
