/*
 * Converts a CloudSaveOnServerResponse to and from a stream holding one Boolean field, s.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class CloudSaveOnServerResponse_SerializerWork : BaseSerializerWorker<CloudSaveOnServerResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, CloudSaveOnServerResponse inData)
		{
			// Writes one byte, 1 for true and 0 for false.
			inBWriter.Write(inData.s);
		}
		
		public override CloudSaveOnServerResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			CloudSaveOnServerResponse writeTarget = new CloudSaveOnServerResponse();
			// Any nonzero byte is read as true, and a stream with no byte left throws
			// EndOfStreamException.
			writeTarget.s = inReader.ReadBoolean();
			return writeTarget;
		}
	}
}
