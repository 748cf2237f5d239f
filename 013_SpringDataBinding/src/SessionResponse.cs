/*
 * Response carrying two strings, SEX and SMO, with no defaults.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class SessionResponse : Spring.DataBinding.BaseSerializableData
		{
			public string SEX;
			public string SMO;
		}
	}
}
