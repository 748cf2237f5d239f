/*
 * Error message holding two string lists, MsgHeadStacks and MsgBodyStacks, created empty with each
 * instance so callers can add to them without a null check, plus one ErrorPayload byte.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class ErrorDataPacket : Spring.DataBinding.BaseSerializableData
		{
			public List<string> MsgHeadStacks = new List<string>();
							public List<string> MsgBodyStacks = new List<string>();
			public byte ErrorPayload;
			public static bool IsErrorDataPacket(byte[] inDataBytes)
			{
				return false;
			}
		}
	}
}
