/*
 * Serializes an ErrorDataPacket as two string lists, head stacks then body stacks, each preceded
 * by its Int32 count, followed by ErrorPayload, which is read back as one byte. Reading follows
 * the same order and rebuilds both lists, so an empty list travels as a count of 0 with no items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ErrorDataPacket_SerializerWork : BaseSerializerWorker<ErrorDataPacket> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ErrorDataPacket inData)
		{
			inBWriter.Write(inData.MsgHeadStacks.Count);
			for(int i = 0; i < inData.MsgHeadStacks.Count; i++)
			{
				 inBWriter.Write(inData.MsgHeadStacks[i]);
			}
			inBWriter.Write(inData.MsgBodyStacks.Count);
			for(int i = 0; i < inData.MsgBodyStacks.Count; i++)
			{
				 inBWriter.Write(inData.MsgBodyStacks[i]);
			}
			inBWriter.Write(inData.ErrorPayload);
		}

		public override ErrorDataPacket ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ErrorDataPacket inData = new ErrorDataPacket();
			 int MsgHeadStacks_Count = ReadCount(inReader);
			 inData.MsgHeadStacks = new List<System.String>(InitialCapacity(inReader, MsgHeadStacks_Count));
			for(int i = 0; i < MsgHeadStacks_Count; i++)
			{
				 inData.MsgHeadStacks.Add(inReader.ReadString());
			}
			 int MsgBodyStacks_Count = ReadCount(inReader);
			 inData.MsgBodyStacks = new List<System.String>(InitialCapacity(inReader, MsgBodyStacks_Count));
			for(int i = 0; i < MsgBodyStacks_Count; i++)
			{
				 inData.MsgBodyStacks.Add(inReader.ReadString());
			}
			 inData.ErrorPayload = inReader.ReadByte();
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
			// When the stream can seek, preallocation is capped at the unread bytes: a count of
			// 1,000,000 with 40 bytes left gives 40, and each string needs at least its one-byte
			// length prefix.
			Stream stream = inReader.BaseStream;
			return stream.CanSeek ? (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position)) : 0;
		}
	}
}
