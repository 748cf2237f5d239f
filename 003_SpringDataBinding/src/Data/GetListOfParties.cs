/*
 * Serializable data derived from BaseSerializableData that holds a single int.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetListOfParties : BaseSerializableData
	{
		public int n;
	}
}
