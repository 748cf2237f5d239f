/*
 * Serializable data with two string lists, both null until assigned.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetFriendsResponse : BaseSerializableData
	{
		public List<string> i;
		public List<string> n;
	}
}
