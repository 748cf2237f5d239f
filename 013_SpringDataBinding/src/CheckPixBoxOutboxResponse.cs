/*
 * Response holding a PMSG list of PixPackage records; the list is null until something assigns it.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class CheckPixBoxOutboxResponse : Spring.DataBinding.BaseSerializableData
		{
			public List<Spring.DataBinding.Data.PixPackage> PMSG;
		}
	}
}
