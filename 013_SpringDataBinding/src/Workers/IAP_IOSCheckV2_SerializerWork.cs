/*
 * Writes RCP then UID as length-prefixed strings and reads them back in that order into a new
 * object; the byte layout is the same as the IAP_IOSCheck worker's.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_IOSCheckV2_SerializerWork : BaseSerializerWorker<IAP_IOSCheckV2> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_IOSCheckV2 inData)
		{
			inBWriter.Write(inData.RCP);
			inBWriter.Write(inData.UID);
		}

		public override IAP_IOSCheckV2 ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_IOSCheckV2 inData = new IAP_IOSCheckV2();
			 inData.RCP = inReader.ReadString();
			 inData.UID = inReader.ReadString();
			return inData;
		}
	}
}
