/*
 * Carries only the SUCCED boolean, written as one byte and read with ReadBoolean into a new
 * response, so the encoded message is one byte long.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_GoogleCheckResponse_SerializerWork : BaseSerializerWorker<IAP_GoogleCheckResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_GoogleCheckResponse inData)
		{
			inBWriter.Write(inData.SUCCED);
		}

		public override IAP_GoogleCheckResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_GoogleCheckResponse inData = new IAP_GoogleCheckResponse();
			 inData.SUCCED = inReader.ReadBoolean();
			return inData;
		}
	}
}
