/*
 * Request holding EID, ID, UNAME and CID strings and an integer SCORE, serialized field by field
 * by its worker.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Set_GameEventSubmitEventRequest : Spring.DataBinding.BaseSerializableData
		{
			public string EID;
			public int SCORE;
			public string ID;
			public string UNAME;
			public string CID;
		}
	}
}
