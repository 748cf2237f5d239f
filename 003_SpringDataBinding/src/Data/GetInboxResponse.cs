/*
 * Serializable data with a PixPackage list that the constructor sets to an empty list, so it
 * starts non-null.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetInboxResponse : BaseSerializableData
	{

		public GetInboxResponse()
		{
			p = new List<PixPackage>();
		}

		public List<PixPackage> p;
	}
}
