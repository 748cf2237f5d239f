/*
 * Writes and reads UpdateNameResponse as one byte holding its bool.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class UpdateNameResponse_SerializerWork : BaseSerializerWorker <UpdateNameResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, UpdateNameResponse inData)
		{
			// Write(bool) emits one byte, 1 for true and 0 for false, while ReadBoolean below
			// treats any nonzero byte as true.
			inBWriter.Write(inData.s);
		}

		public override UpdateNameResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			UpdateNameResponse DataUpdateNameResponse = new UpdateNameResponse();

			DataUpdateNameResponse.s = inReader.ReadBoolean();

			return DataUpdateNameResponse;
		}
	}
}
