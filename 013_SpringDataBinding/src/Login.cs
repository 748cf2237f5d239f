/*
 * Request mixing an integer SType, the strings ATokenID, SubAccID, PIXID and REG, and a SubAcc
 * flag.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Login : Spring.DataBinding.BaseSerializableData
		{
			public int SType;
			public string ATokenID;
			public string SubAccID;
			public bool SubAcc;
			public string PIXID;
			public string REG;
		}
	}
}
