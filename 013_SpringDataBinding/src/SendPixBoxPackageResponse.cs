/*
 * Response returning PPID, PLO and PLOH strings plus a REFAIL list that is created empty, so it is
 * non-null on a new instance.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class SendPixBoxPackageResponse : Spring.DataBinding.BaseSerializableData
		{
			public string PPID;
			public string PLO;
			public string PLOH;
			public List<string> REFAIL = new List<string>();
		}
	}
}
