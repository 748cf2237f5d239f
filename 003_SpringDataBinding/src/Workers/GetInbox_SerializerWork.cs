/*
 * Serializes GetInbox as a string followed by a string list, which is written as an Int32 count
 * and then its items.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetInbox_SerializerWork : BaseSerializerWorker<GetInbox>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetInbox inData)
		{
			inBWriter.Write(inData.i);
			inBWriter.Write(inData.r.Count);
			for (int i = 0; i < inData.r.Count; i++)
			{
				inBWriter.Write(inData.r[i]);
			}
		}

		public override GetInbox ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetInbox retVal = new GetInbox();
			retVal.i = inReader.ReadString();
			int rSize = inReader.ReadInt32();
			// Only negative counts are rejected here; an oversized count instead fails once the
			// reader runs out of bytes.
			if (rSize < 0)
				throw new InvalidDataException();
			retVal.r = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < rSize; i++)
			{
				retVal.r.Add(inReader.ReadString());
			}
			return retVal;
		}
	}
}
