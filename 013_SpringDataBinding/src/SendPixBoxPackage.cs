/*
 * Request carrying one PixPackage in PPCKG and a RECID list of strings, neither created by
 * default.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class SendPixBoxPackage : Spring.DataBinding.BaseSerializableData
		{
			public Spring.DataBinding.Data.PixPackage PPCKG;
			
			public List<string> RECID;
		}
	}
}
