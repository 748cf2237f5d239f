/*
 * Serializable data with an int, three strings and two more ints.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class UpdateUserRole : BaseSerializableData
	{
		public int t;
		public string c;
		public string p;
		public string m;
		public int r;
		public int l;
		
	}
}
