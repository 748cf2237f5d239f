/*
 * Writes four strings, PKG, PID, UID and RID, one after another with length prefixes, and reads
 * them back in that order into a new IAP_AmazonCheck; the order of the calls is the wire format.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_AmazonCheck_SerializerWork : BaseSerializerWorker<IAP_AmazonCheck> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_AmazonCheck inData)
		{
			inBWriter.Write(inData.PKG);
			inBWriter.Write(inData.PID);
			inBWriter.Write(inData.UID);
			inBWriter.Write(inData.RID);
		}

		public override IAP_AmazonCheck ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_AmazonCheck inData = new IAP_AmazonCheck();
			 inData.PKG = inReader.ReadString();
			 inData.PID = inReader.ReadString();
			 inData.UID = inReader.ReadString();
			 inData.RID = inReader.ReadString();
			return inData;
		}
	}
}
