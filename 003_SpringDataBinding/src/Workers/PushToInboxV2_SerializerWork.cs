/*
 * Converts PushToInboxV2 to and from a binary stream: the PixPackage goes through Utils' worker
 * helpers first, then recipients and socialtype follow, and reading must take them in that same
 * order.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class PushToInboxV2_SerializerWork : BaseSerializerWorker <PushToInboxV2>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, PushToInboxV2 inData)
		{
			Utils.SerializeWithWorker<PixPackage>(
				ref inBWriter,
				inData.pixpackage);

			// Write(string) puts a length prefix before the UTF-8 bytes and throws on a null
			// recipients, and the int after it takes four bytes.
			inBWriter.Write(inData.recipients);
			inBWriter.Write(inData.socialtype);
		}

		public override PushToInboxV2 ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			PushToInboxV2 DataPushToInboxV2 = new PushToInboxV2();

			DataPushToInboxV2.pixpackage = 
				Utils.DeserializeWithWorker<PixPackage>(
				ref inReader);

			DataPushToInboxV2.recipients = inReader.ReadString();
			DataPushToInboxV2.socialtype = inReader.ReadInt32();

			return DataPushToInboxV2;
		}
	}
}
