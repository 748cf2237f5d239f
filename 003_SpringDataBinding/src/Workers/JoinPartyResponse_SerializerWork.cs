/*
 * Serializes JoinPartyResponse as a one-byte Boolean, two strings, a counted string list mp and a
 * counted Int32 list mr, and reads them back in the same order.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class JoinPartyResponse_SerializerWork : BaseSerializerWorker<JoinPartyResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, JoinPartyResponse inData)
		{
			inBWriter.Write(inData.s);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.n);
			// Each list gets its own Int32 count ahead of its items; mp = ["x"] and mr = [7] take
			// 4 + 2 + 4 + 4 = 14 bytes.
			inBWriter.Write(inData.mp.Count);
			for (int i = 0; i < inData.mp.Count; i++)
			{
				inBWriter.Write(inData.mp[i]);
			}
			inBWriter.Write(inData.mr.Count);
			for (int i = 0; i < inData.mr.Count; i++)
			{
				inBWriter.Write(inData.mr[i]);
			}
		}

		public override JoinPartyResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			JoinPartyResponse retVal = new JoinPartyResponse();
			retVal.s = inReader.ReadBoolean();
			retVal.c = inReader.ReadString();
			retVal.n = inReader.ReadString();
			int mpSize = inReader.ReadInt32();
			if (mpSize < 0)
				throw new InvalidDataException();
			retVal.mp = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < mpSize; i++)
			{
				retVal.mp.Add(inReader.ReadString());
			}
			int mrSize = inReader.ReadInt32();
			if (mrSize < 0)
				throw new InvalidDataException();
			// Items of mr are fixed 4-byte integers, so they are read with ReadInt32 rather than
			// ReadString.
			retVal.mr = new System.Collections.Generic.List<System.Int32>();
			for (int i = 0; i < mrSize; i++)
			{
				retVal.mr.Add(inReader.ReadInt32());
			}
			return retVal;
		}
	}
}
