/*
 * Serializes GetOwnFriendCode's single string field and reads it into a fresh instance; a null
 * field makes BinaryWriter.Write throw ArgumentNullException.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetOwnFriendCode_SerializerWork : BaseSerializerWorker<GetOwnFriendCode>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetOwnFriendCode inData)
		{
			inBWriter.Write(inData.i);
		}

		public override GetOwnFriendCode ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetOwnFriendCode retVal = new GetOwnFriendCode();
			retVal.i = inReader.ReadString();
			return retVal;
		}
	}
}
