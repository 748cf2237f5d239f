/*
 * Reply with a single TCOLLECTED integer that is zero until set.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Set_GameEventCollectReward_Return : Spring.DataBinding.BaseSerializableData
		{
			public int TCOLLECTED;
		}
	}
}
