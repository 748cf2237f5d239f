/*
 * Serializes FriendFromCodeResponse as two length-prefixed strings, d then p.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class FriendFromCodeResponse_SerializerWork : BaseSerializerWorker<FriendFromCodeResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, FriendFromCodeResponse inData)
		{
			inBWriter.Write(inData.d);
			// A null d or p makes BinaryWriter.Write throw ArgumentNullException before the record
			// is complete.
			inBWriter.Write(inData.p);
		}
		
		/// <summary>
		/// Both fields share one format, so the order d then p is the only thing that keeps them
		/// apart when reading.
		/// </summary>
		public override FriendFromCodeResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			FriendFromCodeResponse writeTarget = new FriendFromCodeResponse();
			writeTarget.d = inReader.ReadString();
			writeTarget.p = inReader.ReadString();
			return writeTarget;
		}
	}
}
