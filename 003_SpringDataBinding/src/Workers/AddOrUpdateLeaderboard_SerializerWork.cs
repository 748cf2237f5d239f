/*
 * Serializes AddOrUpdateLeaderboard as length-prefixed strings i and n, a 32-bit integer s, and a
 * string c, using the same order for writing and reading.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class AddOrUpdateLeaderboard_SerializerWork : BaseSerializerWorker<AddOrUpdateLeaderboard>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, AddOrUpdateLeaderboard inData)
		{
			inBWriter.Write(inData.i);
			inBWriter.Write(inData.n);
			inBWriter.Write(inData.s);
			inBWriter.Write(inData.c);
		}
		
		/// <summary>
		/// Reads in the writing order i, n, s, c. For i = "ab" the stream starts with a length byte
		/// 2 followed by 2 UTF-8 bytes, and s then takes exactly 4 bytes.
		/// </summary>
		public override AddOrUpdateLeaderboard ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			AddOrUpdateLeaderboard writeTarget = new AddOrUpdateLeaderboard();
			writeTarget.i = inReader.ReadString();
			writeTarget.n = inReader.ReadString();
			writeTarget.s = inReader.ReadInt32();
			writeTarget.c = inReader.ReadString();
			return writeTarget;
		}
	}
}
