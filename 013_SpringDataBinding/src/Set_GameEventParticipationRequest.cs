/*
 * Request with EID and ID strings; its serializer worker writes EID before ID.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Set_GameEventParticipationRequest : Spring.DataBinding.BaseSerializableData
		{
			public string EID;
			public string ID;
		}
	}
}
