/*
 * Serializes GetNameResponse's one string field in BinaryWriter's length-prefixed form and builds
 * a new GetNameResponse from it on read.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetNameResponse_SerializerWork : BaseSerializerWorker<GetNameResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetNameResponse inData)
		{
			inBWriter.Write(inData.n);
		}

		public override GetNameResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetNameResponse retVal = new GetNameResponse();
			retVal.n = inReader.ReadString();
			return retVal;
		}
	}
}
