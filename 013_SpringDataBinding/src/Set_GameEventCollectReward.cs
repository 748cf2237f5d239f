/*
 * Request naming an EID and an ID string, both null until assigned.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Set_GameEventCollectReward : Spring.DataBinding.BaseSerializableData
		{
			public string EID;
			public string ID;
		}
	}
}
