/*
 * Encodes PName, PToken, PID and UID as consecutive length-prefixed strings. Reading fills a new
 * IAP_GoogleCheck in the same sequence, and an empty string costs just its one-byte zero length
 * prefix.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class IAP_GoogleCheck_SerializerWork : BaseSerializerWorker<IAP_GoogleCheck> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, IAP_GoogleCheck inData)
		{
			inBWriter.Write(inData.PName);
			inBWriter.Write(inData.PToken);
			inBWriter.Write(inData.PID);
			inBWriter.Write(inData.UID);
		}

		public override IAP_GoogleCheck ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			IAP_GoogleCheck inData = new IAP_GoogleCheck();
			 inData.PName = inReader.ReadString();
			 inData.PToken = inReader.ReadString();
			 inData.PID = inReader.ReadString();
			 inData.UID = inReader.ReadString();
			return inData;
		}
	}
}
