/*
 * Response with an Updated flag, written and read as a single byte by its serializer worker.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Set_GameEventSubmitEventRequest_Response : Spring.DataBinding.BaseSerializableData
		{
			public bool Updated;
		}
	}
}
