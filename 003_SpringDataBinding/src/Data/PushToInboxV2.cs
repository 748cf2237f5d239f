/*
 * Holds a PixPackage, recipients string and socialtype int, which PushToInboxV2_SerializerWork
 * writes in that order.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class PushToInboxV2 : BaseSerializableData
	{
		public PixPackage pixpackage;
		public string recipients;
		public int socialtype;
	}
}
