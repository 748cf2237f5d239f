/*
 * Writes GhostAccountResponse's Boolean field as a single byte and reads it back with ReadBoolean,
 * which turns any nonzero byte into true.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GhostAccountResponse_SerializerWork : BaseSerializerWorker<GhostAccountResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GhostAccountResponse inData)
		{
			inBWriter.Write(inData.s);
		}

		public override GhostAccountResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GhostAccountResponse retVal = new GhostAccountResponse();
			retVal.s = inReader.ReadBoolean();
			return retVal;
		}
	}
}
