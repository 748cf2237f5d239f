/*
 * Serializes UpdateName as two length-prefixed strings, i then n, and reads them back in that
 * order.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class UpdateName_SerializerWork : BaseSerializerWorker <UpdateName>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, UpdateName inData)
		{
			// Both strings must be non-null, since Write(string) throws on null; for example, i =
			// "ab" and n = "c" take 3 + 2 = 5 bytes.
			inBWriter.Write(inData.i);
			inBWriter.Write(inData.n);
		}

		public override UpdateName ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			UpdateName DataUpdateName = new UpdateName();

			DataUpdateName.i = inReader.ReadString();
			DataUpdateName.n = inReader.ReadString();

			return DataUpdateName;
		}
	}
}
