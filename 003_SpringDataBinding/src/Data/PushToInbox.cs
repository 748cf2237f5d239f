/*
 * Serializable data pairing a PixPackage with one string.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class PushToInbox : BaseSerializableData
	{
		public PixPackage p;
		public string r;
	}
}
