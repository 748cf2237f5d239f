/*
 * Response giving a SUCCED flag and a single PixPackage in PMSG, which is null until assigned.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class ProcessPixBoxRequestResponse : Spring.DataBinding.BaseSerializableData
		{
			public bool SUCCED;
			public Spring.DataBinding.Data.PixPackage PMSG;
		}
	}
}
