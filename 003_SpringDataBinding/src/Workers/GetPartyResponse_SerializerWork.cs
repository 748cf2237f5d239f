/*
 * Serializes GetPartyResponse as a one-byte Boolean, two strings, a counted string list mp and a
 * counted Int32 list mr, and reads them back in that order.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPartyResponse_SerializerWork : BaseSerializerWorker<GetPartyResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPartyResponse inData)
		{
			// The Boolean is written as one byte, and ReadBoolean on the other side treats any
			// nonzero byte as true.
			inBWriter.Write(inData.f);
			inBWriter.Write(inData.c);
			inBWriter.Write(inData.n);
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

		public override GetPartyResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPartyResponse retVal = new GetPartyResponse();
			retVal.f = inReader.ReadBoolean();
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
			// mr carries its own count, so mp and mr may differ in length; nothing here ties the
			// two together.
			int mrSize = inReader.ReadInt32();
			if (mrSize < 0)
				throw new InvalidDataException();
			retVal.mr = new System.Collections.Generic.List<System.Int32>();
			for (int i = 0; i < mrSize; i++)
			{
				retVal.mr.Add(inReader.ReadInt32());
			}
			return retVal;
		}
	}
}
