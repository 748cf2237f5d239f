/*
 * Converts an AddOrUpdateLeaderboardResponse to and from a binary stream holding one Boolean
 * field, s.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class AddOrUpdateLeaderboardResponse_SerializerWork : BaseSerializerWorker<AddOrUpdateLeaderboardResponse>
	{
		/// <summary>
		/// Writes s as a single byte, 1 for true and 0 for false, so the whole record is one byte
		/// long.
		/// </summary>
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, AddOrUpdateLeaderboardResponse inData)
		{
			inBWriter.Write(inData.s);
		}
		
		public override AddOrUpdateLeaderboardResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			AddOrUpdateLeaderboardResponse writeTarget = new AddOrUpdateLeaderboardResponse();
			// ReadBoolean treats any nonzero byte as true. An exhausted stream throws
			// EndOfStreamException.
			writeTarget.s = inReader.ReadBoolean();
			return writeTarget;
		}
	}
}
