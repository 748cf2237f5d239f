/*
 * Encodes the leaderboard request in a fixed order: the ID string, three Int32 values NOENT, START
 * and LTYPE, the IDSTOGET string array as a count plus items, the EventID string and the ISCLAN
 * boolean. Reading follows that sequence exactly, so inserting or moving a field on one side
 * shifts every later value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameEventLeaderBoard_SerializerWork : BaseSerializerWorker<Get_GameEventLeaderBoard> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameEventLeaderBoard inData)
		{
			inBWriter.Write(inData.ID);
			inBWriter.Write(inData.NOENT);
			inBWriter.Write(inData.START);
			inBWriter.Write(inData.LTYPE);
			// The array length goes before its items so the reader knows where the EventID string
			// begins.
			inBWriter.Write(inData.IDSTOGET.Length);
			for(int i = 0; i < inData.IDSTOGET.Length; i++)
			{
				 inBWriter.Write(inData.IDSTOGET[i]);
			}
			inBWriter.Write(inData.EventID);
			inBWriter.Write(inData.ISCLAN);
		}

		public override Get_GameEventLeaderBoard ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameEventLeaderBoard inData = new Get_GameEventLeaderBoard();
			 inData.ID = inReader.ReadString();
			 inData.NOENT = inReader.ReadInt32();
			 inData.START = inReader.ReadInt32();
			 inData.LTYPE = inReader.ReadInt32();
			 // A negative length throws InvalidDataException; otherwise the strings are gathered
			 // in a list and copied to an array once all have been read.
			 int IDSTOGET_Array_Length = ReadCount(inReader);
			 List<System.String> IDSTOGET_List = new List<System.String>(InitialCapacity(inReader, IDSTOGET_Array_Length));
			for(int i = 0; i < IDSTOGET_Array_Length; i++)
			{
				 IDSTOGET_List.Add(inReader.ReadString());
			}
			 inData.IDSTOGET = IDSTOGET_List.ToArray();
			 inData.EventID = inReader.ReadString();
			 inData.ISCLAN = inReader.ReadBoolean();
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
