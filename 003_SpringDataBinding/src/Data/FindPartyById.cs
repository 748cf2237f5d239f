/*
 * Serializable data with one int field and two string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class FindPartyById : BaseSerializableData
	{
		public int t;
		public string p;
		public string u;
	}
}
