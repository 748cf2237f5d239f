/*
 * Serializable data holding a list of int-to-string dictionaries.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetSocialDataFromFacebookIDResponse : BaseSerializableData
	{
		public List<Dictionary<int, string>> r;
	}
}
