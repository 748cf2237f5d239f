/*
 * Serializes ChangePartyName as a 32-bit t followed by the strings c, n and m.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ChangePartyName_SerializerWork : BaseSerializerWorker<ChangePartyName>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ChangePartyName inData)
		{
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.n);
			inBWriter.Write(inData.m);
		}
		
		/// <summary>
		/// Must read in write order. Swapping c, n or m would still parse without error but put
		/// each string in the wrong field, because all three share the same length-prefixed format.
		/// </summary>
		public override ChangePartyName ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ChangePartyName writeTarget = new ChangePartyName();
			writeTarget.t = inReader.ReadInt32();
			writeTarget.c = inReader.ReadString();
			writeTarget.n = inReader.ReadString();
			writeTarget.m = inReader.ReadString();
			return writeTarget;
		}
	}
}
