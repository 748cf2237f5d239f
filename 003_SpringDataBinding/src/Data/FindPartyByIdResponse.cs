/*
 * Serializable data with two bools, two strings and an int.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class FindPartyByIdResponse : BaseSerializableData
	{
		public bool f;
		public bool e;
		public string c;
		public string n;
		public int i;
	}
}
