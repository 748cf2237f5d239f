/*
 * Serializable data with a string, two ints, a LeaderboardType value and a string list.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetLeaderboard : BaseSerializableData
	{
		public string i;
		public int n;
		public int s;
		public LeaderboardType t;
		public List<string> g;
	}
}
