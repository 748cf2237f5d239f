/*
 * Serializable data holding a list of BaseBoardEntry records, null until assigned.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetLeaderboardResponse : BaseSerializableData
	{
		public List<BaseBoardEntry> e;
	}
}
