/*
 * Serializes the LBES array of LBE_Packet entries as an Int32 length followed by each entry. Each
 * entry is encoded by an LBE_Packet worker borrowed from its manager and returned with
 * RecycleWorker. Reading mirrors this: it checks the length, decodes entries into a list whose
 * capacity is bounded by the bytes left in the stream, then stores them as an array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameEventLeaderBoard_Response_SerializerWork : BaseSerializerWorker<Get_GameEventLeaderBoard_Response> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameEventLeaderBoard_Response inData)
		{
			BaseSerializer_ManagerWrapper WorkerManaher_a0 = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(LBE_Packet)];
			 BaseSerializerWorker<LBE_Packet> Worker_a0 = (BaseSerializerWorker<LBE_Packet>)  WorkerManaher_a0.GetFreeWorker();
			// A null LBES is replaced with an empty array on the input object, so writing emits a
			// length of 0 and the reader produces an empty array rather than null.
			if(inData.LBES == null)
			{
				inData.LBES = new LBE_Packet[0];
			}
			inBWriter.Write(inData.LBES.Length);
			for(int i = 0; i < inData.LBES.Length; i++)
			{
				 Worker_a0.WriteInMemory_WithMemory(ref inBWriter, inData.LBES[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<LBE_Packet>(Worker_a0);
		}

		public override Get_GameEventLeaderBoard_Response ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameEventLeaderBoard_Response inData = new Get_GameEventLeaderBoard_Response();
			BaseSerializer_ManagerWrapper WorkerManaher_a0 = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(LBE_Packet)];
			 BaseSerializerWorker<LBE_Packet> Worker_a0 = (BaseSerializerWorker<LBE_Packet>)  WorkerManaher_a0.GetFreeWorker();
			 int LBES_Array_Length = ReadCount(inReader);
			 List<LBE_Packet> LBES_List = new List<LBE_Packet>(InitialCapacity(inReader, LBES_Array_Length));
			for(int i = 0; i < LBES_Array_Length; i++)
			{
				 LBES_List.Add(Worker_a0.ReadInMemory_WithMemory(ref inReader));
			}
			 inData.LBES = LBES_List.ToArray();
			InternalSpringDataSerializer.RecycleWorker<LBE_Packet>(Worker_a0);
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
			// Example: a count of 500 with 120 unread bytes in a seekable stream yields an initial
			// capacity of 120.
			return stream.CanSeek ? (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position)) : 0;
		}
	}
}
