/*
 * Writes PIXID then SUBID, each a length-prefixed string. Reading builds a new
 * GetSpecialIDResponse and fills the two fields in write order, giving the same layout as the
 * GetPixIDResponse worker.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetSpecialIDResponse_SerializerWork : BaseSerializerWorker<GetSpecialIDResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetSpecialIDResponse inData)
		{
			inBWriter.Write(inData.PIXID);
			inBWriter.Write(inData.SUBID);
		}

		public override GetSpecialIDResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetSpecialIDResponse inData = new GetSpecialIDResponse();
			 inData.PIXID = inReader.ReadString();
			 inData.SUBID = inReader.ReadString();
			return inData;
		}
	}
}
