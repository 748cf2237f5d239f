/*
 * Request message carrying a single PID string, marked serializable and preserved from linker
 * trimming.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class CheckPixBoxOutbox : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
		}
	}
}
