using System.Collections.Generic;
using System.Numerics;
using System;
using System.Linq;
using System.IO;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
    /// <summary>
    /// Auto Generated IBin Data Serializer
    /// </summary>
    public class CheckPixBoxInboxResponse_SerializerWork : BaseSerializerWorker<GetPixBoxInboxResponse>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, GetPixBoxInboxResponse inData)
        {
			BaseSerializer_ManagerWrapper inC = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> inD = (BaseSerializerWorker<PixPackage>) inC.GetFreeWorker();
		    // Writes a count prefix followed by each element. A null PMSG is written as an
		    // empty list.
		    List<PixPackage> inList = inData.PMSG ?? new List<PixPackage>();
		    inBWriter.Write(inList.Count);
		    for (int i = 0; i < inList.Count; ++i)
		    {
			    inD.WriteInMemory_WithMemory(ref inBWriter, inList[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(inD);
        }

		/// <summary>
		/// Read In-Memory with Memory Source
		/// </summary>
        public override GetPixBoxInboxResponse ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            GetPixBoxInboxResponse inData = new GetPixBoxInboxResponse ();
			BaseSerializer_ManagerWrapper inB = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> inC = (BaseSerializerWorker<PixPackage>) inB.GetFreeWorker();
			// The count is read first and sets how many element reads follow; InitialCapacity
			// rejects a negative value before any element is read.
			int inCC = inReader.ReadInt32();
			inData.PMSG = new List<PixPackage>(InitialCapacity(inReader, inCC));
			for (int i = 0; i < inCC; ++i)
			{
				inData.PMSG.Add(inC.ReadInMemory_WithMemory(ref inReader));
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(inC);
            return inData;
        }

        /// <summary>
        /// Example: a count of 1000 with 40 bytes left gives capacity 40, and a count of 5 with 40
        /// bytes left gives 5; the loop still reads the full count, so the cap only limits the
        /// upfront allocation.
        /// </summary>
        private static int InitialCapacity(BinaryReader inReader, int inCount)
        {
            if (inCount < 0)
            {
                throw new InvalidDataException("Negative element count.");
            }
            Stream inStream = inReader.BaseStream;
            if (!inStream.CanSeek)
            {
                return 0;
            }
            long inRemaining = Math.Max(inStream.Length - inStream.Position, 0);
            return (int)Math.Min(inCount, inRemaining);
        }
    }
}
