/*
 * Writes two booleans, MSG and MSGID, as one byte each, then the PID string. The reader must take
 * the two bytes first, since PID's length prefix starts at offset 2.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetSpecialID_SerializerWork : BaseSerializerWorker<GetSpecialID> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetSpecialID inData)
		{
			inBWriter.Write(inData.MSG);
			inBWriter.Write(inData.MSGID);
			inBWriter.Write(inData.PID);
		}

		public override GetSpecialID ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetSpecialID inData = new GetSpecialID();
			 inData.MSG = inReader.ReadBoolean();
			 inData.MSGID = inReader.ReadBoolean();
			 inData.PID = inReader.ReadString();
			return inData;
		}
	}
}
