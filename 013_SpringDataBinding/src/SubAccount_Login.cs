/*
 * Sub_Login repeats the field list of Login under a separate type: an SType integer, ATokenID,
 * SubAccID, PIXID and REG strings, and a SubAcc flag.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Sub_Login : Spring.DataBinding.BaseSerializableData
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

namespace Spring.DataBinding
{
	namespace Data
	{
		/// <summary>
		/// Mirrors LoginResponse: an SType integer, a NEW flag, and PIXID and ATOK strings.
		/// </summary>
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Sub_LoginResponse : Spring.DataBinding.BaseSerializableData
		{
			public int SType;
			public bool NEW;
			public string PIXID;
			public string ATOK;
		}
	}
}
