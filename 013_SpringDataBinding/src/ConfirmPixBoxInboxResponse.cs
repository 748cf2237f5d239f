/*
 * Response carrying one SUCCED flag, which is false on a new instance.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		public class ConfirmPixBoxInboxResponse : Spring.DataBinding.BaseSerializableData
		{
			public bool SUCCED;
		}
	}
}
