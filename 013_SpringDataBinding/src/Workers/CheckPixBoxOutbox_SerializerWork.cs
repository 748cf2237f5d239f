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
    public class CheckPixBoxOutbox_SerializerWork : BaseSerializerWorker<CheckPixBoxOutbox>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, CheckPixBoxOutbox inData)
        {
		    // The request carries only PID as one length-prefixed string. A null PID makes Write
		    // throw.
		    inBWriter.Write(inData.PID);
        }

		/// <summary>
		/// Read In-Memory with Memory Source
		/// </summary>
        public override CheckPixBoxOutbox ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            // Reads back the single PID string. Any extra field added to the writer must also be
            // read here in the same position.
            CheckPixBoxOutbox inData = new CheckPixBoxOutbox ();
		    inData.PID = inReader.ReadString();
            return inData;
        }
    }
}
