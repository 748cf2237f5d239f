/*
 * Response with one SUCCED flag, false until it is set.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class IAP_GoogleCheckResponse : Spring.DataBinding.BaseSerializableData
		{
			public bool SUCCED;
		}
	}
}
