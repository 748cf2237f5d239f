/*
 * Same shape as JoinPartyResponse: a bool, two strings, a string list and an int list.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetPartyResponse : BaseSerializableData
	{
		public bool f;
		public string c;
		public string n;
		public List<string> mp;
		public List<int> mr;
	}
}
