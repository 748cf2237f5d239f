/*
 * Reply with an SType integer, a NEW flag, and PIXID and ATOK strings.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class LoginResponse : Spring.DataBinding.BaseSerializableData
		{
			public int SType;
			public bool NEW;
			public string PIXID;
			public string ATOK;
		}
	}
}
