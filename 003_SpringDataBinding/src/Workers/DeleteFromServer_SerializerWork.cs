/*
 * Serializes DeleteFromServer as a 32-bit t followed by the strings p and s.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class DeleteFromServer_SerializerWork : BaseSerializerWorker<DeleteFromServer>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, DeleteFromServer inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.p);
			// Here s is a string, unlike the Boolean s of the response types, so it is written
			// with a length prefix. A null s throws ArgumentNullException.
			inBWriter.Write(inData.s);
		}
		
		/// <summary>
		/// Must read t, p, s in exactly the write order for the 4-byte integer and the two strings
		/// to line up.
		/// </summary>
		public override DeleteFromServer ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			DeleteFromServer writeTarget = new DeleteFromServer();
			writeTarget.t = inReader.ReadInt32();
			writeTarget.p = inReader.ReadString();
			writeTarget.s = inReader.ReadString();
			return writeTarget;
		}
	}
}
