/*
 * Serializable data derived from BaseSerializableData that holds a single string.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetNameResponse : BaseSerializableData
	{
		public string n;
	}
}
