/*
 * Serializes CloudSaveOnServer as a 32-bit socialtype followed by the strings pixid and savedata.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class CloudSaveOnServer_SerializerWork : BaseSerializerWorker<CloudSaveOnServer>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, CloudSaveOnServer inData)
		{
			inBWriter.Write(inData.socialtype);
			inBWriter.Write(inData.pixid);
			// savedata is one length-prefixed string whose length uses one byte per 7 bits of the
			// UTF-8 byte count. A 100-byte save gets a 1-byte prefix, a 200-byte save a 2-byte
			// prefix.
			inBWriter.Write(inData.savedata);
		}
		
		public override CloudSaveOnServer ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			CloudSaveOnServer writeTarget = new CloudSaveOnServer();
			// socialtype is read as a 4-byte Int32, so its field must stay int for the writer to
			// emit the same 4 bytes.
			writeTarget.socialtype = inReader.ReadInt32();
			writeTarget.pixid = inReader.ReadString();
			writeTarget.savedata = inReader.ReadString();
			return writeTarget;
		}
	}
}
