/*
 * Request pairing a PID with an MSGRec list of PixPackage records; it has the Preserve attribute
 * but not SerializableClass.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		public class ConfirmPixBoxInbox : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public List<Spring.DataBinding.Data.PixPackage> MSGRec;
		}
	}
}
