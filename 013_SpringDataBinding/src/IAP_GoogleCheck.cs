/*
 * Request with four strings, PName, PToken, PID and UID, each initialized to an empty string.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class IAP_GoogleCheck : Spring.DataBinding.BaseSerializableData
		{
			public string PName = "";
			public string PToken = "";
			public string PID = "";
			public string UID = "";
		}
	}
}
