/*
 * Serializes PushToInboxResponse's Boolean field as one byte and reads it back with ReadBoolean
 * into a new PushToInboxResponse.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class PushToInboxResponse_SerializerWork : BaseSerializerWorker<PushToInboxResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, PushToInboxResponse inData)
		{
			inBWriter.Write(inData.s);
		}

		public override PushToInboxResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			PushToInboxResponse retVal = new PushToInboxResponse();
			retVal.s = inReader.ReadBoolean();
			return retVal;
		}
	}
}
