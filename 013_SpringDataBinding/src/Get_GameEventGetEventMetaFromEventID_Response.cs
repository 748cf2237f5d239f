/*
 * Response holding a SEME string array, which stays null until the receiver fills it.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameEventGetEventMetaFromEventID_Response : Spring.DataBinding.BaseSerializableData
		{
			public string[] SEME;
		}
	}
}
