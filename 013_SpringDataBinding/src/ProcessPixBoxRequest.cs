/*
 * Request naming a PID and MID together with an OK flag that defaults to false.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class ProcessPixBoxRequest : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public string MID;
			public bool OK;
		}
	}
}
