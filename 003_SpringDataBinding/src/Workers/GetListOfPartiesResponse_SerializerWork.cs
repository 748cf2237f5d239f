/*
 * Serializes GetListOfPartiesResponse as four counted lists in the order c, n, l, m: three string
 * lists and a final Int32 list. Each list is an Int32 count followed by its items. The reader
 * rebuilds the lists in the same order and checks each count for a negative value.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetListOfPartiesResponse_SerializerWork : BaseSerializerWorker<GetListOfPartiesResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetListOfPartiesResponse inData)
		{
			inBWriter.Write(inData.c.Count);
			for (int i = 0; i < inData.c.Count; i++)
			{
				inBWriter.Write(inData.c[i]);
			}
			inBWriter.Write(inData.n.Count);
			for (int i = 0; i < inData.n.Count; i++)
			{
				inBWriter.Write(inData.n[i]);
			}
			inBWriter.Write(inData.l.Count);
			for (int i = 0; i < inData.l.Count; i++)
			{
				inBWriter.Write(inData.l[i]);
			}
			// Items of m are Int32 values, so each takes a fixed 4 bytes instead of a
			// length-prefixed string; a list of 3 takes 4 + 12 = 16 bytes.
			inBWriter.Write(inData.m.Count);
			for (int i = 0; i < inData.m.Count; i++)
			{
				inBWriter.Write(inData.m[i]);
			}
		}

		public override GetListOfPartiesResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetListOfPartiesResponse retVal = new GetListOfPartiesResponse();
			int cSize = inReader.ReadInt32();
			if (cSize < 0)
				throw new InvalidDataException();
			retVal.c = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < cSize; i++)
			{
				retVal.c.Add(inReader.ReadString());
			}
			int nSize = inReader.ReadInt32();
			if (nSize < 0)
				throw new InvalidDataException();
			retVal.n = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < nSize; i++)
			{
				retVal.n.Add(inReader.ReadString());
			}
			int lSize = inReader.ReadInt32();
			if (lSize < 0)
				throw new InvalidDataException();
			retVal.l = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < lSize; i++)
			{
				retVal.l.Add(inReader.ReadString());
			}
			int mSize = inReader.ReadInt32();
			if (mSize < 0)
				throw new InvalidDataException();
			// ReadInt32 matches the Int32 items written for m; reading them as strings would
			// misalign the stream.
			retVal.m = new System.Collections.Generic.List<System.Int32>();
			for (int i = 0; i < mSize; i++)
			{
				retVal.m.Add(inReader.ReadInt32());
			}
			return retVal;
		}
	}
}
