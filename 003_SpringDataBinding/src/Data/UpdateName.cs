/*
 * Serializable data derived from BaseSerializableData with two string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class UpdateName : BaseSerializableData
	{
		public string i;
		public string n;
	}
}
