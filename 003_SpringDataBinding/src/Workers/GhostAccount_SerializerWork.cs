/*
 * Serializes GhostAccount as three length-prefixed strings in the order o, n, f and reads them
 * back in the same order; all three must be non-null when writing.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GhostAccount_SerializerWork : BaseSerializerWorker<GhostAccount>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GhostAccount inData)
		{
			inBWriter.Write(inData.o);
			inBWriter.Write(inData.n);
			inBWriter.Write(inData.f);
		}

		public override GhostAccount ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GhostAccount retVal = new GhostAccount();
			retVal.o = inReader.ReadString();
			retVal.n = inReader.ReadString();
			retVal.f = inReader.ReadString();
			return retVal;
		}
	}
}
