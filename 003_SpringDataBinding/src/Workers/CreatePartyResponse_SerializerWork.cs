/*
 * Serializes a CreatePartyResponse as a Boolean s followed by the strings c and n.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class CreatePartyResponse_SerializerWork : BaseSerializerWorker<CreatePartyResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, CreatePartyResponse inData)
		{
			inBWriter.Write(inData.s);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.n);
		}
		
		/// <summary>
		/// The layout is one flag byte, then two length-prefixed strings. If the stream ends early,
		/// a read throws EndOfStreamException and nothing is returned.
		/// </summary>
		public override CreatePartyResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			CreatePartyResponse writeTarget = new CreatePartyResponse();
			writeTarget.s = inReader.ReadBoolean();
			writeTarget.c = inReader.ReadString();
			writeTarget.n = inReader.ReadString();
			return writeTarget;
		}
	}
}
