/*
 * Plain record of five strings, used as an item type by many PixBox messages; it has no base
 * class.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class PixPackage
		{
			public string SID;
			public string PT;
			public string PPID;
			public string PLO;
			public string PLOH;
		}
	}
}
