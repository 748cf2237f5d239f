/*
 * Writes the PID string, then the string list R as an Int32 count and its items. Reading mirrors
 * this, validating the count and preallocating from the bytes left in the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPixBoxInbox_SerializerWork : BaseSerializerWorker<GetPixBoxInbox> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPixBoxInbox inData)
		{
			inBWriter.Write(inData.PID);
			inBWriter.Write(inData.R.Count);
			for(int i = 0; i < inData.R.Count; i++)
			{
				 inBWriter.Write(inData.R[i]);
			}
		}

		public override GetPixBoxInbox ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPixBoxInbox inData = new GetPixBoxInbox();
			 inData.PID = inReader.ReadString();
			 int R_Count = ReadCount(inReader);
			 // With a seekable stream holding 3 unread bytes and a claimed count of 10, capacity
			 // is 3; the loop still attempts 10 reads and ReadString throws at the end of the
			 // stream.
			 inData.R = new List<System.String>(InitialCapacity(inReader, R_Count));
			for(int i = 0; i < R_Count; i++)
			{
				 inData.R.Add(inReader.ReadString());
			}
			return inData;
		}

		private static int ReadCount(BinaryReader inReader)
		{
			int count = inReader.ReadInt32();
			if (count < 0)
			{
				throw new InvalidDataException("Invalid element count: " + count);
			}
			return count;
		}

		private static int InitialCapacity(BinaryReader inReader, int count)
		{
			Stream stream = inReader.BaseStream;
			return stream.CanSeek ? (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position)) : 0;
		}
	}
}
