/*
 * Request naming a PID and an MID, both plain strings that start out null.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class ConfirmProcessPixBoxRequest : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public string MID;
		}
	}
}
