/*
 * Serializes JoinParty as a 4-byte integer followed by two length-prefixed strings, in the order
 * t, c, p, and reads them back in the same order so the fields line up.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class JoinParty_SerializerWork : BaseSerializerWorker<JoinParty>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, JoinParty inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.p);
		}

		public override JoinParty ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			JoinParty retVal = new JoinParty();
			retVal.t = inReader.ReadInt32();
			retVal.c = inReader.ReadString();
			retVal.p = inReader.ReadString();
			return retVal;
		}
	}
}
