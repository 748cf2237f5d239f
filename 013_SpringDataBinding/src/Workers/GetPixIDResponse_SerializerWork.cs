/*
 * Writes PIXID then SUBID as length-prefixed strings and reads them in the same order into a new
 * GetPixIDResponse; a null string passed to BinaryWriter.Write throws ArgumentNullException.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPixIDResponse_SerializerWork : BaseSerializerWorker<GetPixIDResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPixIDResponse inData)
		{
			inBWriter.Write(inData.PIXID);
			inBWriter.Write(inData.SUBID);
		}

		public override GetPixIDResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPixIDResponse inData = new GetPixIDResponse();
			 inData.PIXID = inReader.ReadString();
			 inData.SUBID = inReader.ReadString();
			return inData;
		}
	}
}
