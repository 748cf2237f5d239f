/*
 * Serializes the SEME string array as its length followed by each string. Reading validates the
 * length and collects the strings in a list whose initial capacity is bounded by the bytes left in
 * the stream. The list is then converted to an array, so the decoded array is always exactly as
 * long as the count read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameEventGetEventMetaFromEventID_Response_SerializerWork : BaseSerializerWorker<Get_GameEventGetEventMetaFromEventID_Response> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameEventGetEventMetaFromEventID_Response inData)
		{
			inBWriter.Write(inData.SEME.Length);
			for(int i = 0; i < inData.SEME.Length; i++)
			{
				 inBWriter.Write(inData.SEME[i]);
			}
		}

		public override Get_GameEventGetEventMetaFromEventID_Response ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameEventGetEventMetaFromEventID_Response inData = new Get_GameEventGetEventMetaFromEventID_Response();
			 int SEME_Array_Length = ReadCount(inReader);
			 List<System.String> SEME_List = new List<System.String>(InitialCapacity(inReader, SEME_Array_Length));
			for(int i = 0; i < SEME_Array_Length; i++)
			{
				 SEME_List.Add(inReader.ReadString());
			}
			 inData.SEME = SEME_List.ToArray();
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
			// When the stream cannot seek its length is unknown, so the list starts empty and
			// grows as elements are added.
			return stream.CanSeek ? (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position)) : 0;
		}
	}
}
