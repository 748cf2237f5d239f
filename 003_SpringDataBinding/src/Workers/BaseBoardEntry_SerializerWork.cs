/*
 * Serializes a BaseBoardEntry as string id, 64-bit score and rank, then strings name and cs.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class BaseBoardEntry_SerializerWork : BaseSerializerWorker<BaseBoardEntry>
	{
		/// <summary>
		/// BinaryWriter.Write(string) throws ArgumentNullException on a null string, so id, name
		/// and cs must be set before writing.
		/// </summary>
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, BaseBoardEntry inData)
		{
			inBWriter.Write(inData.id);
			inBWriter.Write(inData.score);
			inBWriter.Write(inData.rank);
			inBWriter.Write(inData.name);
			inBWriter.Write(inData.cs);
		}
		
		public override BaseBoardEntry ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			BaseBoardEntry writeTarget = new BaseBoardEntry();
			writeTarget.id = inReader.ReadString();
			// score and rank are read as 8-byte Int64 values, 16 bytes together. Their fields must
			// stay long to match the writer's overloads.
			writeTarget.score = inReader.ReadInt64();
			writeTarget.rank = inReader.ReadInt64();
			writeTarget.name = inReader.ReadString();
			writeTarget.cs = inReader.ReadString();
			return writeTarget;
		}
	}
}
