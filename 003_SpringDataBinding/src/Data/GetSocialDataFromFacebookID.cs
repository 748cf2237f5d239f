/*
 * Serializable data holding one list of strings, null until assigned.
 */
using System.Collections.Generic;

namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetSocialDataFromFacebookID : BaseSerializableData
	{
		public List<string> f;
	}
}
