/*
 * Converts a ConfirmPixBoxOutbox to and from a binary stream: the PID string, then an Int32
 * element count, then each PixPackage encoded by a pooled PixPackage worker. Reading mirrors
 * writing field for field, so both methods must keep the same order. On the read side, the two
 * private helpers reject negative counts and size the list from the bytes left in the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class ConfirmPixBoxOutbox_SerializerWork : BaseSerializerWorker<ConfirmPixBoxOutbox> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ConfirmPixBoxOutbox inData)
		{
			inBWriter.Write(inData.PID);
			// Borrows a PixPackage worker from that type's manager and hands it back through
			// RecycleWorker after the loop.
			BaseSerializer_ManagerWrapper WorkerManaher_a0 = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			 BaseSerializerWorker<PixPackage> Worker_a0 = (BaseSerializerWorker<PixPackage>)  WorkerManaher_a0.GetFreeWorker();
			// A null list is replaced on the input object itself, so a count of 0 is written and
			// the reader gets an empty list.
			if(inData.MSGRec == null)
			{
				inData.MSGRec = new List<PixPackage>();
			}
			inBWriter.Write(inData.MSGRec.Count);
			for(int i = 0; i < inData.MSGRec.Count; i++)
			{
				 Worker_a0.WriteInMemory_WithMemory(ref inBWriter, inData.MSGRec[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(Worker_a0);
		}

		public override ConfirmPixBoxOutbox ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			ConfirmPixBoxOutbox inData = new ConfirmPixBoxOutbox();
			 inData.PID = inReader.ReadString();
			BaseSerializer_ManagerWrapper WorkerManaher_a0 = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			 BaseSerializerWorker<PixPackage> Worker_a0 = (BaseSerializerWorker<PixPackage>)  WorkerManaher_a0.GetFreeWorker();
			 int MSGRec_Count = ReadCount(inReader);
			 inData.MSGRec = new List<PixPackage>(InitialCapacity(inReader, MSGRec_Count));
			for(int i = 0; i < MSGRec_Count; i++)
			{
				 inData.MSGRec.Add(Worker_a0.ReadInMemory_WithMemory(ref inReader));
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
			return stream.CanSeek ? (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position)) : 0;
		}
	}
}
