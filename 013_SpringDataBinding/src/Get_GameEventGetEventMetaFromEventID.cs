/*
 * Request with one ID string that starts as an empty string rather than null.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameEventGetEventMetaFromEventID : Spring.DataBinding.BaseSerializableData
		{
			public string ID = "";
		}
	}
}
