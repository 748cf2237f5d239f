/*
 * Response holding a single SUCCED flag; a new instance reads false until it is set.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class ConfirmProcessPixBoxRequestResponse : Spring.DataBinding.BaseSerializableData
		{
			public bool SUCCED;
		}
	}
}
