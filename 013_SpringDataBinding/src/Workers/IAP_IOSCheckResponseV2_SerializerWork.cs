/*
 * Writes responseCode with BinaryWriter.Write and reads it back with ReadInt32, four little-endian
 * bytes, into a new IAP_IOSCheckResponseV2; no other field is encoded.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_IOSCheckResponseV2_SerializerWork : BaseSerializerWorker<IAP_IOSCheckResponseV2> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_IOSCheckResponseV2 inData)
		{
			inBWriter.Write(inData.responseCode);
		}

		public override IAP_IOSCheckResponseV2 ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_IOSCheckResponseV2 inData = new IAP_IOSCheckResponseV2();
			 inData.responseCode = inReader.ReadInt32();
			return inData;
		}
	}
}
