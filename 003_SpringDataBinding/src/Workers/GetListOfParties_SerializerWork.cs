/*
 * Writes GetListOfParties' single Int32 field as 4 bytes and reads it back with ReadInt32, so each
 * serialized instance here is exactly 4 bytes.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetListOfParties_SerializerWork : BaseSerializerWorker<GetListOfParties>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetListOfParties inData)
		{
			inBWriter.Write(inData.n);
		}

		public override GetListOfParties ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetListOfParties retVal = new GetListOfParties();
			retVal.n = inReader.ReadInt32();
			return retVal;
		}
	}
}
