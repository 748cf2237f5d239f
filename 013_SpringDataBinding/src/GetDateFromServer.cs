/*
 * A request type with no fields; it adds nothing to BaseSerializableData.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetDateFromServer : Spring.DataBinding.BaseSerializableData
		{
		}
	}
}
