/*
 * Two responses: IAP_IOSCheckResponse reports a SUCCED flag, while IAP_IOSCheckResponseV2 reports
 * an integer responseCode and carries neither attribute.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class IAP_IOSCheckResponse : Spring.DataBinding.BaseSerializableData
		{
			public bool SUCCED;
		}
		public class IAP_IOSCheckResponseV2 : Spring.DataBinding.BaseSerializableData
		{
			public int responseCode;
		}   
	}
}
