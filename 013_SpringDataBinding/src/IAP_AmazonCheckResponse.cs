/*
 * Response carrying a single boolean S, false on a new instance.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class IAP_AmazonCheckResponse : Spring.DataBinding.BaseSerializableData
		{
			public bool S;
		}
	}
}
