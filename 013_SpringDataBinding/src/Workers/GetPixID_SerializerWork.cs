/*
 * Encodes ATokenID then PID as length-prefixed strings. The read side takes them back in that
 * order, so the field order here is the wire format.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPixID_SerializerWork : BaseSerializerWorker<GetPixID> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPixID inData)
		{
			inBWriter.Write(inData.ATokenID);
			inBWriter.Write(inData.PID);
		}

		public override GetPixID ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPixID inData = new GetPixID();
			 inData.ATokenID = inReader.ReadString();
			 inData.PID = inReader.ReadString();
			return inData;
		}
	}
}
