/*
 * GetSpecialID sends two flags, MSG and MSGID, with a PID string; GetSpecialIDResponse returns
 * PIXID and SUBID strings, the same fields as GetPixIDResponse.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetSpecialID : Spring.DataBinding.BaseSerializableData
		{
			public bool MSG;
			public bool MSGID;
			public string PID;
		}
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetSpecialIDResponse : Spring.DataBinding.BaseSerializableData
		{
			public string PIXID;
			public string SUBID;
		}
	}
}
