/*
 * Serializes ExitParty as a 32-bit t followed by the strings c and p.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ExitParty_SerializerWork : BaseSerializerWorker<ExitParty>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ExitParty inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.p);
		}
		
		/// <summary>
		/// The reader mirrors the writer. Since c and p share one format, only their order tells
		/// them apart, so swapping the two reads would silently exchange the values.
		/// </summary>
		public override ExitParty ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ExitParty writeTarget = new ExitParty();
			writeTarget.t = inReader.ReadInt32();
			writeTarget.c = inReader.ReadString();
			writeTarget.p = inReader.ReadString();
			return writeTarget;
		}
	}
}
