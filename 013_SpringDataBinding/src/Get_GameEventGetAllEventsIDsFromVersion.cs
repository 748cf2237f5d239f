/*
 * Request holding two integers, P and PVER, each zero when not set.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameEventGetAllEventsIDsFromVersion : Spring.DataBinding.BaseSerializableData
		{
			public int P;
			public int PVER;
		}
	}
}
