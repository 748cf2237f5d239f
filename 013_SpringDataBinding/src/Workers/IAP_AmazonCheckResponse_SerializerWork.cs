/*
 * Encodes the single boolean S as one byte and rebuilds it on a new response object with
 * ReadBoolean, where any nonzero byte reads as true.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_AmazonCheckResponse_SerializerWork : BaseSerializerWorker<IAP_AmazonCheckResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_AmazonCheckResponse inData)
		{
			inBWriter.Write(inData.S);
		}

		public override IAP_AmazonCheckResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_AmazonCheckResponse inData = new IAP_AmazonCheckResponse();
			 inData.S = inReader.ReadBoolean();
			return inData;
		}
	}
}
