/*
 * Defines a request and its response: GetPixID sends ATokenID and PID strings, and
 * GetPixIDResponse returns PIXID and SUBID strings.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetPixID : Spring.DataBinding.BaseSerializableData
		{
			public string ATokenID;
			public string PID;
		}
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetPixIDResponse : Spring.DataBinding.BaseSerializableData
		{
			public string PIXID;
			public string SUBID;
		}
	}
}
