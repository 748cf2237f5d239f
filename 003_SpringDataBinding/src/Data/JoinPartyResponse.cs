/*
 * Same shape as GetPartyResponse: a bool, two strings, a string list and an int list.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class JoinPartyResponse : BaseSerializableData
	{
		public bool s;
		public string c;
		public string n;
		public List<string> mp;
		public List<int> mr;
	}
}
