/*
 * Reply with one SUCCSTATE integer, zero on a new instance.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Set_GameEventParticipationRequest_Return : Spring.DataBinding.BaseSerializableData
		{
			public int SUCCSTATE;
		}
	}
}
