namespace Spring.UI.Panel.SubPanel.Clan
{
	/// <summary>
	/// The clan pages, whose classes are not in this source.
	/// </summary>
	public enum ClanPageState
	{
		CREATE_CLAN,
		FIND_CLAN,
		VIEW_CLAN,
		VIEW_REQUESTS
	}
}
