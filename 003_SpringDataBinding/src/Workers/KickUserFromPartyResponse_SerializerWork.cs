/*
 * Writes KickUserFromPartyResponse's single Boolean as one byte and reads it back, so the whole
 * serialized form is that one byte.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class KickUserFromPartyResponse_SerializerWork : BaseSerializerWorker<KickUserFromPartyResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, KickUserFromPartyResponse inData)
		{
			inBWriter.Write(inData.s);
		}

		public override KickUserFromPartyResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			KickUserFromPartyResponse retVal = new KickUserFromPartyResponse();
			retVal.s = inReader.ReadBoolean();
			return retVal;
		}
	}
}
