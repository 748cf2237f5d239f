/*
 * Stores only SUCCED, as a single byte, and reads it back with ReadBoolean into a fresh
 * IAP_IOSCheckResponse, so each read consumes exactly one byte.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_IOSCheckResponse_SerializerWork : BaseSerializerWorker<IAP_IOSCheckResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_IOSCheckResponse inData)
		{
			inBWriter.Write(inData.SUCCED);
		}

		public override IAP_IOSCheckResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_IOSCheckResponse inData = new IAP_IOSCheckResponse();
			 inData.SUCCED = inReader.ReadBoolean();
			return inData;
		}
	}
}
