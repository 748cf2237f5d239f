/*
 * Serializable data with one int field and one string field.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetPixIDFromSubAccount : BaseSerializableData
	{
		public int t;
		public string i;
	}
}
