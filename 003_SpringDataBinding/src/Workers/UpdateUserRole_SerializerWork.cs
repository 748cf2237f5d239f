/*
 * Turns an UpdateUserRole into bytes and back, writing its six fields in declaration order and
 * reading them in that same sequence.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class UpdateUserRole_SerializerWork : BaseSerializerWorker <UpdateUserRole>
	{
		/// <summary>
		/// Layout is int, three strings, two ints, and it must match the reads below field for field.
		/// </summary>
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, UpdateUserRole inData)
		{
			// Ints take four bytes and strings a length prefix plus UTF-8 bytes: t=1, c="x",
			// p="q", m="yz", r=2, l=3 gives 4+2+2+3+4+4 = 19 bytes.
			inBWriter.Write(inData.t);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.p);
			inBWriter.Write(inData.m);
			inBWriter.Write(inData.r);
			inBWriter.Write(inData.l);
		}

		public override UpdateUserRole ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			UpdateUserRole DataUpdateUserRole = new UpdateUserRole();

			// The stream has no field markers, so swapping any two reads would misalign every
			// value after them.
			DataUpdateUserRole.t = inReader.ReadInt32();
			DataUpdateUserRole.c = inReader.ReadString();
			DataUpdateUserRole.p = inReader.ReadString();
			DataUpdateUserRole.m = inReader.ReadString();
			DataUpdateUserRole.r = inReader.ReadInt32();
			DataUpdateUserRole.l = inReader.ReadInt32();

			return DataUpdateUserRole;
		}
	}
}
