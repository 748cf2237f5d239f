/*
 * Serializes FindPartyById as a 32-bit t followed by the strings p and u.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class FindPartyById_SerializerWork : BaseSerializerWorker<FindPartyById>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, FindPartyById inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.p);
			inBWriter.Write(inData.u);
		}
		
		/// <summary>
		/// Reads t as 4 bytes, then p and u. The writer must emit them in the same order, or the
		/// strings land in the wrong fields.
		/// </summary>
		public override FindPartyById ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			FindPartyById writeTarget = new FindPartyById();
			writeTarget.t = inReader.ReadInt32();
			writeTarget.p = inReader.ReadString();
			writeTarget.u = inReader.ReadString();
			return writeTarget;
		}
	}
}
