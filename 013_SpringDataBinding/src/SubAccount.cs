/*
 * Record of four strings, PID, SubAccountID, SubAccountName and SubAccountType, with no Preserve
 * attribute.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[SerializableClass]
		public class SubAccount : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public string SubAccountID;
			public string SubAccountName;
			public string SubAccountType;
		}	
	}        
}
