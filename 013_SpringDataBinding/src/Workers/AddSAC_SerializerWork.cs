using System.Numerics;
using System;
using System.IO;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
    /// <summary>
    /// Auto Generated IBin Data Serializer
    /// </summary>
    public class AddSAC_SerializerWork : BaseSerializerWorker<AddSAC>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, AddSAC inData)
        {
		    // Four length-prefixed strings in a fixed order. Reordering or adding a field breaks
		    // compatibility with data written in the old order.
		    inBWriter.Write(inData.PID);
		    inBWriter.Write(inData.SID);
		    inBWriter.Write(inData.SName);
		    inBWriter.Write(inData.SType);
        }

		/// <summary>
		/// Read In-Memory with Memory Source
		/// </summary>
        public override AddSAC ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            // Fields are read in the same order they are written, PID, SID, SName, SType, with
            // nothing else in the stream to mark where each one starts.
            AddSAC inData = new AddSAC ();
		    inData.PID = inReader.ReadString();
		    inData.SID = inReader.ReadString();
		    inData.SName = inReader.ReadString();
		    inData.SType = inReader.ReadString();
            return inData;
        }
    }
}
