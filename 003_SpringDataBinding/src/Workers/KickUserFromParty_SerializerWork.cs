/*
 * Serializes KickUserFromParty as a 4-byte integer followed by three length-prefixed strings in
 * the order c, p, m. The reader must consume them in exactly this order, since the strings carry
 * no field markers.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class KickUserFromParty_SerializerWork : BaseSerializerWorker<KickUserFromParty>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, KickUserFromParty inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.p);
			inBWriter.Write(inData.m);
		}

		public override KickUserFromParty ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			KickUserFromParty retVal = new KickUserFromParty();
			retVal.t = inReader.ReadInt32();
			retVal.c = inReader.ReadString();
			retVal.p = inReader.ReadString();
			retVal.m = inReader.ReadString();
			return retVal;
		}
	}
}
