/*
 * Serializable data derived from BaseSerializableData that holds a single bool field.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GhostAccountResponse : BaseSerializableData
	{
		public bool s;
	}
}
