/*
 * Carries one string, ID, written with BinaryWriter's length prefix and read back with ReadString
 * into a new request object; nothing else is stored in the encoded form.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameEventGetEventMetaFromEventID_SerializerWork : BaseSerializerWorker<Get_GameEventGetEventMetaFromEventID> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameEventGetEventMetaFromEventID inData)
		{
			inBWriter.Write(inData.ID);
		}

		public override Get_GameEventGetEventMetaFromEventID ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameEventGetEventMetaFromEventID inData = new Get_GameEventGetEventMetaFromEventID();
			 inData.ID = inReader.ReadString();
			return inData;
		}
	}
}
