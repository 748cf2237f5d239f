/*
 * Serializes GetInboxResponse's list of PixPackage items as an Int32 count followed by each item,
 * passing every item to the worker registered for PixPackage. Each method borrows one worker from
 * that type's manager for the whole loop and hands it back through RecycleWorker afterwards. The
 * nested bytes are whatever the PixPackage worker writes.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetInboxResponse_SerializerWork : BaseSerializerWorker<GetInboxResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetInboxResponse inData)
		{
			BaseSerializer_ManagerWrapper pManagerWrapper = Spring.DataBinding.InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			// The cast assumes the manager registered under typeof(PixPackage) hands out
			// PixPackage workers.
			BaseSerializerWorker<PixPackage> pWorker = (BaseSerializerWorker<PixPackage>)pManagerWrapper.GetFreeWorker();
			inBWriter.Write(inData.p.Count);
			for (int i = 0; i < inData.p.Count; i++)
			{
				pWorker.WriteInMemory_WithMemory(ref inBWriter, inData.p[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(pWorker);
		}

		public override GetInboxResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetInboxResponse retVal = new GetInboxResponse();
			BaseSerializer_ManagerWrapper pManagerWrapper = Spring.DataBinding.InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> pWorker = (BaseSerializerWorker<PixPackage>)pManagerWrapper.GetFreeWorker();
			int pSize = inReader.ReadInt32();
			if (pSize < 0)
				throw new InvalidDataException();
			retVal.p = new System.Collections.Generic.List<PixPackage>();
			for (int i = 0; i < pSize; i++)
			{
				retVal.p.Add(pWorker.ReadInMemory_WithMemory(ref inReader));
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(pWorker);
			return retVal;
		}
	}
}
