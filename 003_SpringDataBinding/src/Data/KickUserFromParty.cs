/*
 * Serializable data with one int field and three string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class KickUserFromParty : BaseSerializableData
	{
		public int t;
		public string c;
		public string p;
		public string m;
	}
}
