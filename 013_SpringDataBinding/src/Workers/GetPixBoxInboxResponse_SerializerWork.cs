/*
 * Serializes the PMSG list of PixPackage items as an Int32 count followed by each item. Each item
 * is encoded by a PixPackage worker borrowed from its manager and handed back with RecycleWorker,
 * and a null PMSG is written as an empty list. Reading takes a worker the same way, rejects a
 * negative count, sizes the list from the bytes left in a seekable stream, then decodes the items
 * in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetPixBoxInboxResponse_SerializerWork : BaseSerializerWorker<GetPixBoxInboxResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetPixBoxInboxResponse inData)
		{
			// The worker is taken before any bytes are written, so even an empty list borrows and
			// returns one.
			BaseSerializer_ManagerWrapper WorkerManaher_a0 = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			 BaseSerializerWorker<PixPackage> Worker_a0 = (BaseSerializerWorker<PixPackage>)  WorkerManaher_a0.GetFreeWorker();
			if(inData.PMSG == null)
			{
				inData.PMSG = new List<PixPackage>();
			}
			inBWriter.Write(inData.PMSG.Count);
			for(int i = 0; i < inData.PMSG.Count; i++)
			{
				 Worker_a0.WriteInMemory_WithMemory(ref inBWriter, inData.PMSG[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(Worker_a0);
		}

		public override GetPixBoxInboxResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetPixBoxInboxResponse inData = new GetPixBoxInboxResponse();
			BaseSerializer_ManagerWrapper WorkerManaher_a0 = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			 BaseSerializerWorker<PixPackage> Worker_a0 = (BaseSerializerWorker<PixPackage>)  WorkerManaher_a0.GetFreeWorker();
			 int PMSG_Count = ReadCount(inReader);
			 inData.PMSG = new List<PixPackage>(InitialCapacity(inReader, PMSG_Count));
			for(int i = 0; i < PMSG_Count; i++)
			{
				 inData.PMSG.Add(Worker_a0.ReadInMemory_WithMemory(ref inReader));
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(Worker_a0);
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
			// Math.Max(0L, ...) keeps the bound at 0 if the position is past the end, and taking
			// Min with the int count makes the cast back to int lossless.
			return stream.CanSeek ? (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position)) : 0;
		}
	}
}
