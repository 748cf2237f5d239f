/*
 * Serializable data derived from BaseSerializableData with two string fields.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class FriendFromCodeResponse : BaseSerializableData
	{
		public string d;
		public string p;
	}
}
