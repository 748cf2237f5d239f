/*
 * Writes the single string field of GetCloudSaveFromServerResponse in BinaryWriter's
 * length-prefixed form and reads it back into a new instance; a null string makes the write throw.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetCloudSaveFromServerResponse_SerializerWork : BaseSerializerWorker<GetCloudSaveFromServerResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetCloudSaveFromServerResponse inData)
		{
			inBWriter.Write(inData.d);
		}

		public override GetCloudSaveFromServerResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetCloudSaveFromServerResponse retVal = new GetCloudSaveFromServerResponse();
			retVal.d = inReader.ReadString();
			return retVal;
		}
	}
}
