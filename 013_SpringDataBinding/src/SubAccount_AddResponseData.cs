/*
 * AddSACRes pairs a SACResponse result with PID and Message strings; a new instance's SACRes is
 * SAC_ACCOUNT_USED, because that member is the enum's zero value.
 */
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class AddSACRes
		{
			public SACResponse SACRes;
			public string PID;
			public string Message;
		}
		public enum SACResponse
		{
			SAC_ACCOUNT_USED = 0,
			SAC_SUCCEDED = 1
		}
	}
}
