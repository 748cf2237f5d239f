/*
 * LBE_Packet is one leaderboard row of ID, Score, Rank and Name, and
 * Get_GameEventLeaderBoard_Response carries an LBES array of them; LBE_Packet has no base class.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[SerializableClass]
		public class LBE_Packet
		{
			public string ID;
			public int Score;
			public int Rank;
			public string Name;
		}
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameEventLeaderBoard_Response : Spring.DataBinding.BaseSerializableData
		{
			public Spring.DataBinding.Data.LBE_Packet[] LBES;
		}
	}
}
