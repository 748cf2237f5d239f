/*
 * Round-trips the one string field of GetOwnFriendCodeResponse; the writer emits a length prefix
 * and then UTF-8 bytes, so "ab" takes 3 bytes.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetOwnFriendCodeResponse_SerializerWork : BaseSerializerWorker<GetOwnFriendCodeResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetOwnFriendCodeResponse inData)
		{
			inBWriter.Write(inData.f);
		}

		public override GetOwnFriendCodeResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetOwnFriendCodeResponse retVal = new GetOwnFriendCodeResponse();
			retVal.f = inReader.ReadString();
			return retVal;
		}
	}
}
