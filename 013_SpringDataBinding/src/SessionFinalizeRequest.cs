/*
 * Request carrying two strings, SCOMMKEY and CSPK, both null until assigned.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class SessionFinalizeRequest : Spring.DataBinding.BaseSerializableData
		{
			public string SCOMMKEY;

			public string CSPK;
		}
	}
}
