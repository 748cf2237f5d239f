/*
 * Serializable data derived from BaseSerializableData that holds a single bool field.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class ChangePartyNameResponse : BaseSerializableData
	{
		public bool s;
	}
}
