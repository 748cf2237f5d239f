/*
 * Serializable data with three string lists and one int list, all null until assigned.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetListOfPartiesResponse : BaseSerializableData
	{
		public List<string> c;
		public List<string> n;
		public List<string> l;
		public List<int> m;
	}
}
