/*
 * Converts a DeleteFromServerResponse to and from a stream holding one Boolean field, s.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class DeleteFromServerResponse_SerializerWork : BaseSerializerWorker<DeleteFromServerResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, DeleteFromServerResponse inData)
		{
			// Writes one byte, 1 for true and 0 for false.
			inBWriter.Write(inData.s);
		}
		
		public override DeleteFromServerResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			DeleteFromServerResponse writeTarget = new DeleteFromServerResponse();
			// Any nonzero byte reads as true, and an empty stream throws EndOfStreamException.
			writeTarget.s = inReader.ReadBoolean();
			return writeTarget;
		}
	}
}
