/*
 * Writes GetAccount as a length-prefixed string followed by a 4-byte integer, and reads them back
 * in that order, so both methods must change together.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetAccount_SerializerWork : BaseSerializerWorker<GetAccount>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetAccount inData)
		{
			inBWriter.Write(inData.p);
			inBWriter.Write(inData.s);
		}

		public override GetAccount ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetAccount retVal = new GetAccount();
			retVal.p = inReader.ReadString();
			retVal.s = inReader.ReadInt32();
			return retVal;
		}
	}
}
