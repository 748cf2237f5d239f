/*
 * Serializable data with one string field and one list of strings.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetInbox : BaseSerializableData
	{
		public string i;
		public List<string> r;
	}
}
