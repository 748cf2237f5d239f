/*
 * Round-trips the one string field of GetFriendFromCode through a BinaryWriter and a BinaryReader,
 * using the length-prefixed string format on both sides.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetFriendFromCode_SerializerWork : BaseSerializerWorker<GetFriendFromCode>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetFriendFromCode inData)
		{
			inBWriter.Write(inData.f);
		}

		public override GetFriendFromCode ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetFriendFromCode retVal = new GetFriendFromCode();
			retVal.f = inReader.ReadString();
			return retVal;
		}
	}
}
