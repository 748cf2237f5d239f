/*
 * Serializable data with three string fields and one int field.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class AddOrUpdateLeaderboard : BaseSerializableData
	{
		public string i;
		public string n;
		public int s;
		public string c;
	}
}
