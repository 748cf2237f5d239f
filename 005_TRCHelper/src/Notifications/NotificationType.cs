namespace TRC_Helper.Notifications
{
	/// <summary>
	/// Generic has the value 0, so it is the default notification type.
	/// </summary>
	public enum NotificationType
	{
		Generic,
		FriendNotOnSpringServer,
		// Other names the social manager and the overlay pass for the same two kinds.
		Basic = Generic,
		Normal = Generic,
		NotificationIcon = Generic,
		UserNotExists = FriendNotOnSpringServer
	}
}
