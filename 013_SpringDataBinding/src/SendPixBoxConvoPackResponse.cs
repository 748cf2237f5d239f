/*
 * IDPS holds MSGIDPair entries and MST holds MSGStatus entries; both lists are null until
 * assigned, so readers must check before iterating.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class SendPixBoxConvoPackResponse : Spring.DataBinding.BaseSerializableData
		{
			//old to new id
			public List<Spring.DataBinding.Data.MSGIDPair> IDPS;
			public List<Spring.DataBinding.Data.MSGStatus> MST;
		}
	}
}
