/*
 * Serializes GetPixIDFromSubAccount as a 4-byte integer followed by a length-prefixed string.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPixIDFromSubAccount_SerializerWork : BaseSerializerWorker<GetPixIDFromSubAccount>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPixIDFromSubAccount inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.i);
		}

		public override GetPixIDFromSubAccount ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPixIDFromSubAccount retVal = new GetPixIDFromSubAccount();
			// The integer comes first to match the write; swapping the reads would take the
			// string's length byte as part of an integer.
			retVal.t = inReader.ReadInt32();
			retVal.i = inReader.ReadString();
			return retVal;
		}
	}
}
