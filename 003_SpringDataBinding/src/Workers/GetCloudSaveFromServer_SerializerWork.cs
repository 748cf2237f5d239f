/*
 * Serializes GetCloudSaveFromServer as a 4-byte integer followed by a length-prefixed string.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetCloudSaveFromServer_SerializerWork : BaseSerializerWorker<GetCloudSaveFromServer>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetCloudSaveFromServer inData)
		{
			inBWriter.Write(inData.socialtype);
			inBWriter.Write(inData.pixid);
		}

		public override GetCloudSaveFromServer ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetCloudSaveFromServer retVal = new GetCloudSaveFromServer();
			// The reads mirror the write order, integer first and then string; swapping them on
			// either side would misread every later byte.
			retVal.socialtype = inReader.ReadInt32();
			retVal.pixid = inReader.ReadString();
			return retVal;
		}
	}
}
