/*
 * Response pairing an IDS string array with a LATESTVER integer; the array is null and the integer
 * zero until assigned.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GameEvents_GetGameEventIDsFromCurrentVersion_Response : Spring.DataBinding.BaseSerializableData
		{
			public string[] IDS;
			public int LATESTVER;
		}
	}
}
