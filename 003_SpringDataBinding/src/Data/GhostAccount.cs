/*
 * Serializable data derived from BaseSerializableData with three string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GhostAccount : BaseSerializableData
	{
		public string o;
		public string n;
		public string f;
	}
}
