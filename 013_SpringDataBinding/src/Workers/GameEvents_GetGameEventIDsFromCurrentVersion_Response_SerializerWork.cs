/*
 * Round-trips the string array IDS and the Int32 LATESTVER: the array goes out as its length
 * followed by each string, then LATESTVER. On read, the strings are gathered in a list sized by
 * InitialCapacity and copied to an array with ToArray. LATESTVER is read only after every element
 * has been consumed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GameEvents_GetGameEventIDsFromCurrentVersion_Response_SerializerWork : BaseSerializerWorker<GameEvents_GetGameEventIDsFromCurrentVersion_Response> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GameEvents_GetGameEventIDsFromCurrentVersion_Response inData)
		{
			inBWriter.Write(inData.IDS.Length);
			for(int i = 0; i < inData.IDS.Length; i++)
			{
				 inBWriter.Write(inData.IDS[i]);
			}
			inBWriter.Write(inData.LATESTVER);
		}

		public override GameEvents_GetGameEventIDsFromCurrentVersion_Response ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GameEvents_GetGameEventIDsFromCurrentVersion_Response inData = new GameEvents_GetGameEventIDsFromCurrentVersion_Response();
			 int IDS_Array_Length = ReadCount(inReader);
			 List<System.String> IDS_List = new List<System.String>(InitialCapacity(inReader, IDS_Array_Length));
			for(int i = 0; i < IDS_Array_Length; i++)
			{
				 IDS_List.Add(inReader.ReadString());
			}
			 inData.IDS = IDS_List.ToArray();
			 inData.LATESTVER = inReader.ReadInt32();
			return inData;
		}

		private static int ReadCount(BinaryReader inReader)
		{
			int count = inReader.ReadInt32();
			// A negative length, such as a corrupt prefix read as -1, stops the read with
			// InvalidDataException instead of building an array.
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
