/*
 * Request with a PID and an MSGRec list of PixPackage records, the same fields as
 * ConfirmPixBoxInbox but also marked SerializableClass.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class ConfirmPixBoxOutbox : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public List<Spring.DataBinding.Data.PixPackage> MSGRec;
		}
	}
}
