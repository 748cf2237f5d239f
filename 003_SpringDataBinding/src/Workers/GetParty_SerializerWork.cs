/*
 * Serializes GetParty as a length-prefixed string followed by a 4-byte integer, and reads the two
 * fields back in exactly that order.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetParty_SerializerWork : BaseSerializerWorker<GetParty>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetParty inData)
		{
			inBWriter.Write(inData.p);
			inBWriter.Write(inData.t);
		}

		public override GetParty ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetParty retVal = new GetParty();
			retVal.p = inReader.ReadString();
			retVal.t = inReader.ReadInt32();
			return retVal;
		}
	}
}
