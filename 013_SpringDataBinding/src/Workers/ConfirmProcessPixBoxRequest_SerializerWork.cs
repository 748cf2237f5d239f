/*
 * Encodes the PID and MID strings, each length-prefixed by BinaryWriter, and reads them back in
 * the same order; swapping the two lines on one side alone would exchange the values.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ConfirmProcessPixBoxRequest_SerializerWork : BaseSerializerWorker<ConfirmProcessPixBoxRequest> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ConfirmProcessPixBoxRequest inData)
		{
			inBWriter.Write(inData.PID);
			inBWriter.Write(inData.MID);
		}

		public override ConfirmProcessPixBoxRequest ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ConfirmProcessPixBoxRequest inData = new ConfirmProcessPixBoxRequest();
			 inData.PID = inReader.ReadString();
			 inData.MID = inReader.ReadString();
			return inData;
		}
	}
}
