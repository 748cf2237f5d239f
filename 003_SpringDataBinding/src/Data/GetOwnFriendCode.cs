/*
 * Serializable data derived from BaseSerializableData that holds a single string.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetOwnFriendCode : BaseSerializableData
	{
		public string i;
	}
}
