/*
 * Writes and reads the single boolean SUCCED as one byte, zero for false. Each read creates a
 * fresh object, so no state is shared between calls.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ConfirmProcessPixBoxRequestResponse_SerializerWork : BaseSerializerWorker<ConfirmProcessPixBoxRequestResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ConfirmProcessPixBoxRequestResponse inData)
		{
			inBWriter.Write(inData.SUCCED);
		}

		public override ConfirmProcessPixBoxRequestResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ConfirmProcessPixBoxRequestResponse inData = new ConfirmProcessPixBoxRequestResponse();
			 inData.SUCCED = inReader.ReadBoolean();
			return inData;
		}
	}
}
