namespace TRC_Helper.Notifications
{
	/// <summary>
	/// Generic has the value 0, so it is the default notification type.
	/// </summary>
	public enum NotificationType
	{
		Generic,
		FriendNotOnSpringServer
	}
}
