/*
 * Writes P then PVER with BinaryWriter and reads both back with ReadInt32, four bytes each, into a
 * new object in the same order. Swapping the order on only one side would exchange the two values.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameEventGetAllEventsIDsFromVersion_SerializerWork : BaseSerializerWorker<Get_GameEventGetAllEventsIDsFromVersion> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameEventGetAllEventsIDsFromVersion inData)
		{
			inBWriter.Write(inData.P);
			inBWriter.Write(inData.PVER);
		}

		public override Get_GameEventGetAllEventsIDsFromVersion ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameEventGetAllEventsIDsFromVersion inData = new Get_GameEventGetAllEventsIDsFromVersion();
			 inData.P = inReader.ReadInt32();
			 inData.PVER = inReader.ReadInt32();
			return inData;
		}
	}
}
