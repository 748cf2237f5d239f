/*
 * Serializes CreateParty as a 32-bit t followed by the strings n and p.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class CreateParty_SerializerWork : BaseSerializerWorker<CreateParty>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, CreateParty inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.n);
			inBWriter.Write(inData.p);
		}
		
		/// <summary>
		/// Reads t as 4 bytes before n and p. If t became long on the writer side, n and p would be
		/// read from a stream shifted by four bytes.
		/// </summary>
		public override CreateParty ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			CreateParty writeTarget = new CreateParty();
			writeTarget.t = inReader.ReadInt32();
			writeTarget.n = inReader.ReadString();
			writeTarget.p = inReader.ReadString();
			return writeTarget;
		}
	}
}
