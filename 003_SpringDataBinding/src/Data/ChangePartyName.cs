/*
 * Serializable data with one int field and three string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class ChangePartyName : BaseSerializableData
	{
		public int t;
		public string c;
		public string n;
		public string m;
	}
}
