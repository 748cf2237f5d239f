namespace Spring.UI.Interfaces
{
	/// <summary>
	/// A game's cloud save, for SpringUI_Main.AddCloudSaveInterface, which no longer takes one.
	/// </summary>
	public interface CloudSaveInterface
	{
	}
}
