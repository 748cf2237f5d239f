/*
 * Writes GetPixIDFromSubAccountResponse's only string field in length-prefixed form and reads it
 * back with ReadString, so an empty string costs a single zero byte.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPixIDFromSubAccountResponse_SerializerWork : BaseSerializerWorker<GetPixIDFromSubAccountResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPixIDFromSubAccountResponse inData)
		{
			inBWriter.Write(inData.p);
		}

		public override GetPixIDFromSubAccountResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPixIDFromSubAccountResponse retVal = new GetPixIDFromSubAccountResponse();
			retVal.p = inReader.ReadString();
			return retVal;
		}
	}
}
