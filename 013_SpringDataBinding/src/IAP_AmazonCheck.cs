/*
 * Request whose four strings PKG, PID, UID and RID all start as empty strings instead of null.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class IAP_AmazonCheck : Spring.DataBinding.BaseSerializableData
		{
			public string PKG = "";
			public string PID = "";
			public string UID = "";
			public string RID = "";
		}
	}
}
