/*
 * Serializes GetLeaderboardResponse's list of BaseBoardEntry items as an Int32 count followed by
 * each entry, in the format written by the BaseBoardEntry worker. One pooled worker, fetched from
 * the manager keyed by typeof(BaseBoardEntry), handles every entry and is returned with
 * RecycleWorker after the loop.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetLeaderboardResponse_SerializerWork : BaseSerializerWorker<GetLeaderboardResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetLeaderboardResponse inData)
		{
			BaseSerializer_ManagerWrapper eManagerWrapper = Spring.DataBinding.InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(BaseBoardEntry)];
			BaseSerializerWorker<BaseBoardEntry> eWorker = (BaseSerializerWorker<BaseBoardEntry>)eManagerWrapper.GetFreeWorker();
			inBWriter.Write(inData.e.Count);
			for (int i = 0; i < inData.e.Count; i++)
			{
				// Entries are written in list order and appended in the same order on read, so
				// list order survives the round trip.
				eWorker.WriteInMemory_WithMemory(ref inBWriter, inData.e[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<BaseBoardEntry>(eWorker);
		}

		public override GetLeaderboardResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetLeaderboardResponse retVal = new GetLeaderboardResponse();
			BaseSerializer_ManagerWrapper eManagerWrapper = Spring.DataBinding.InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(BaseBoardEntry)];
			BaseSerializerWorker<BaseBoardEntry> eWorker = (BaseSerializerWorker<BaseBoardEntry>)eManagerWrapper.GetFreeWorker();
			int eSize = inReader.ReadInt32();
			if (eSize < 0)
				throw new InvalidDataException();
			// An empty list writes only the count 0 and reads back as an empty, non-null list.
			retVal.e = new System.Collections.Generic.List<BaseBoardEntry>();
			for (int i = 0; i < eSize; i++)
			{
				retVal.e.Add(eWorker.ReadInMemory_WithMemory(ref inReader));
			}
			InternalSpringDataSerializer.RecycleWorker<BaseBoardEntry>(eWorker);
			return retVal;
		}
	}
}
