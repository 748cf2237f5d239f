/*
 * Converts a CheckPixBoxOutboxResponse to and from binary as an int32 count followed by that many
 * PixPackage records. Each record is handled by one PixPackage worker borrowed from the registry
 * and returned with RecycleWorker after the loop. The read side checks the count and sizes the new
 * list with InitialCapacity before it reads any elements.
 */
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
    public class CheckPixBoxOutboxResponse_SerializerWork : BaseSerializerWorker<CheckPixBoxOutboxResponse>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, CheckPixBoxOutboxResponse inData)
        {
			BaseSerializer_ManagerWrapper inC = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> inD = (BaseSerializerWorker<PixPackage>) inC.GetFreeWorker();
			// A null PMSG is replaced on inData itself, so the caller's object holds an empty list
			// after writing and a count of 0 is written.
			if (inData.PMSG == null)
			{
				inData.PMSG = new List<PixPackage>();
			}
		    
		    inBWriter.Write(inData.PMSG.Count);
		    for (int i = 0; i < inData.PMSG.Count; ++i)
		    {
			    inD.WriteInMemory_WithMemory(ref inBWriter, inData.PMSG[i]);
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(inD);
        }

		/// <summary>
		/// Read In-Memory with Memory Source
		/// </summary>
        public override CheckPixBoxOutboxResponse ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            CheckPixBoxOutboxResponse inData = new CheckPixBoxOutboxResponse ();
			BaseSerializer_ManagerWrapper inB = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> inC = (BaseSerializerWorker<PixPackage>) inB.GetFreeWorker();
			int inCC = inReader.ReadInt32();
			inData.PMSG = new List<PixPackage>(InitialCapacity(inReader, inCC));
			for (int i = 0; i < inCC; ++i)
			{
		        inData.PMSG.Add(inC.ReadInMemory_WithMemory(ref inReader));
			}
			InternalSpringDataSerializer.RecycleWorker<PixPackage>(inC);
            return inData;
        }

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
            // inCount fits in an int and bounds the minimum, so the cast back from long keeps its
            // value; for example, a count of 3 with 500 bytes left gives 3.
            return (int)Math.Min(inCount, inRemaining);
        }
    }
}
