/*
 * Serializable data with one string field and one int field.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetParty : BaseSerializableData
	{
		public string p;
		public int t;
	}
}
