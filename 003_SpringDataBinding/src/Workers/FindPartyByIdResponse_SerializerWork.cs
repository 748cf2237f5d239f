/*
 * Serializes FindPartyByIdResponse as Booleans f and e, strings c and n, and a 32-bit integer i.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class FindPartyByIdResponse_SerializerWork : BaseSerializerWorker<FindPartyByIdResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, FindPartyByIdResponse inData)
		{
			inBWriter.Write(inData.f);
			inBWriter.Write(inData.e);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.n);
			inBWriter.Write(inData.i);
		}
		
		/// <summary>
		/// The two flags come first as one byte each. With empty c and n the whole record is 2 + 1
		/// + 1 + 4 = 8 bytes, because an empty string is written as a single zero length byte.
		/// </summary>
		public override FindPartyByIdResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			FindPartyByIdResponse writeTarget = new FindPartyByIdResponse();
			writeTarget.f = inReader.ReadBoolean();
			writeTarget.e = inReader.ReadBoolean();
			writeTarget.c = inReader.ReadString();
			writeTarget.n = inReader.ReadString();
			writeTarget.i = inReader.ReadInt32();
			return writeTarget;
		}
	}
}
