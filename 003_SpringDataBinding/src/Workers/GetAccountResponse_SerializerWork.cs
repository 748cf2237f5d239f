/*
 * Serializes a GetAccountResponse as a single length-prefixed string, i.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetAccountResponse_SerializerWork : BaseSerializerWorker<GetAccountResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetAccountResponse inData)
		{
			// A null i makes the writer throw ArgumentNullException, while an empty i is written
			// as one zero byte.
			inBWriter.Write(inData.i);
		}
		
		public override GetAccountResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetAccountResponse writeTarget = new GetAccountResponse();
			writeTarget.i = inReader.ReadString();
			return writeTarget;
		}
	}
}
