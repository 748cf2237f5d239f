/*
 * Converts a ChangePartyNameResponse to and from a stream holding one Boolean field, s.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ChangePartyNameResponse_SerializerWork : BaseSerializerWorker<ChangePartyNameResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ChangePartyNameResponse inData)
		{
			// A single byte is written: 1 for true, 0 for false.
			inBWriter.Write(inData.s);
		}
		
		public override ChangePartyNameResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ChangePartyNameResponse writeTarget = new ChangePartyNameResponse();
			// Any nonzero byte reads as true, and an empty stream throws EndOfStreamException.
			writeTarget.s = inReader.ReadBoolean();
			return writeTarget;
		}
	}
}
