/*
 * Leaderboard request combining string IDs (ID, EventID and an IDSTOGET array), three integers
 * NOENT, START and LTYPE, and an ISCLAN flag.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameEventLeaderBoard : Spring.DataBinding.BaseSerializableData
		{
			public string ID;
			public int NOENT;
			public int START;
			public int LTYPE; // leaderboard type
			public string[] IDSTOGET;
			public string EventID;
			public bool ISCLAN;
		}
	}
}
