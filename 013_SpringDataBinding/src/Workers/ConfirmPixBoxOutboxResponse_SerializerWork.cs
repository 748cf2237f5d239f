/*
 * Converts a ConfirmPixBoxOutboxResponse to and from binary in the same layout as the outbox check
 * response: an int32 count, then each PixPackage written or read through one worker that is
 * borrowed from the PixPackage registry entry and recycled after the loop. Reading uses the count
 * as the number of element reads and, once bounded, to presize the list.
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
    public class ConfirmPixBoxOutboxResponse_SerializerWork : BaseSerializerWorker<ConfirmPixBoxOutboxResponse>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, ConfirmPixBoxOutboxResponse inData)
        {
			BaseSerializer_ManagerWrapper inC = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> inD = (BaseSerializerWorker<PixPackage>) inC.GetFreeWorker();
			// Assigning the empty list into inData means that writing a response changes a null
			// PMSG on the caller's object to an empty list.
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
        public override ConfirmPixBoxOutboxResponse ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            ConfirmPixBoxOutboxResponse inData = new ConfirmPixBoxOutboxResponse ();
			BaseSerializer_ManagerWrapper inB = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
			BaseSerializerWorker<PixPackage> inC = (BaseSerializerWorker<PixPackage>) inB.GetFreeWorker();
			int inCC = inReader.ReadInt32();
			// The capacity comes from InitialCapacity. It throws InvalidDataException on a
			// negative count and returns 0 for a stream that cannot seek. Otherwise it returns the
			// smaller of the count and the bytes remaining.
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
            return (int)Math.Min(inCount, inRemaining);
        }
    }
}
