/*
 * Encodes RCP and UID as two consecutive length-prefixed strings. Reading creates a new
 * IAP_IOSCheck and assigns them in write order, and a stream that ends early makes ReadString
 * throw.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_IOSCheck_SerializerWork : BaseSerializerWorker<IAP_IOSCheck> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_IOSCheck inData)
		{
			inBWriter.Write(inData.RCP);
			inBWriter.Write(inData.UID);
		}

		public override IAP_IOSCheck ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_IOSCheck inData = new IAP_IOSCheck();
			 inData.RCP = inReader.ReadString();
			 inData.UID = inReader.ReadString();
			return inData;
		}
	}
}
