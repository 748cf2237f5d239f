/*
 * Serializable data with a bool field followed by two string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class CreatePartyResponse : BaseSerializableData
	{
		public bool s;
		public string c;
		public string n;
	}
}
