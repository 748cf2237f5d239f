/*
 * Serializable data with a pixid string, a remove list of strings and a socialtype int.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetInboxV2 : BaseSerializableData
	{
		public string pixid;
		public List<string> remove;
		public int socialtype;
	}
}
