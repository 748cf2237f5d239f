/*
 * Element type of GetLeaderboardResponse's list, not derived from BaseSerializableData.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class BaseBoardEntry
	{
        public BaseBoardEntry()
        {}

        /// <summary>
        /// Copies all five fields, so entry must be non-null, and the copy shares the same string
        /// references.
        /// </summary>
        public BaseBoardEntry(BaseBoardEntry entry)
        {
			id = entry.id;
			score = entry.score;
			rank = entry.rank;
			name = entry.name;
			cs = entry.cs;
		}

        public string id;
		public long score;
		public long rank;
		public string name;
		public string cs;
	}
}
