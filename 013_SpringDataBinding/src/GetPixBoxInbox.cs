/*
 * Request with a PID string and an R list of strings, both null until assigned.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetPixBoxInbox : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public List<string> R;
		}
	}
}
