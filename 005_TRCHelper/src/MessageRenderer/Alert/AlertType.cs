namespace TRC_Helper.MessageRenderer.Alert
{
	/// <summary>
	/// None comes first, so a default-initialised AlertType means no alert.
	/// </summary>
	public enum AlertType
	{
		None,
		AccountConflict_PermaLock,
		TextBlock_BodyHeading,
		UpdateYourGame,
		SaveVersionFromFuture,
		// The social manager raises this when an account conflict cannot be resolved.
		Error = AccountConflict_PermaLock
	}
}
