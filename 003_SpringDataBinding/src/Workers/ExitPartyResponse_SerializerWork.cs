/*
 * Converts an ExitPartyResponse to and from a stream holding one Boolean field, s.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ExitPartyResponse_SerializerWork : BaseSerializerWorker<ExitPartyResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ExitPartyResponse inData)
		{
			// Writes one byte, 1 for true and 0 for false.
			inBWriter.Write(inData.s);
		}
		
		public override ExitPartyResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ExitPartyResponse writeTarget = new ExitPartyResponse();
			// Any nonzero byte reads as true, and an exhausted stream throws EndOfStreamException.
			writeTarget.s = inReader.ReadBoolean();
			return writeTarget;
		}
	}
}
