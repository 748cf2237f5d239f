/*
 * Two request types with identical RCP and UID fields initialized empty; IAP_IOSCheckV2 carries
 * neither the Preserve nor the SerializableClass attribute.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class IAP_IOSCheck : Spring.DataBinding.BaseSerializableData
		{
			public string RCP = "";
			public string UID = "";
		}
		public class IAP_IOSCheckV2 : Spring.DataBinding.BaseSerializableData
		{
			public string RCP = "";
			public string UID = "";
		}
	}
}
