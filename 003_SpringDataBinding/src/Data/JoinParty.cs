/*
 * Serializable data with one int field and two string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class JoinParty : BaseSerializableData
	{
		public int t;
		public string c;
		public string p;
	}
}
