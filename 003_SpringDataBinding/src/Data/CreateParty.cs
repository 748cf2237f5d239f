/*
 * Serializable data with one int field and two string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class CreateParty : BaseSerializableData
	{
		public int t;
		public string n;
		public string p;
	}
}
