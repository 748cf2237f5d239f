using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		/// <summary>
		/// Every field is a string, SType included.
		/// </summary>
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class AddSAC : Spring.DataBinding.BaseSerializableData
		{
			public string PID; // this is the parent
			public string SID; // sub account id
			public string SName; // sub account name
			public string SType;
		}
	}
}
