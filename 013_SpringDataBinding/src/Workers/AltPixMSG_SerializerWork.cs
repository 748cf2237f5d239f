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
    public class AltPixMSG_SerializerWork : BaseSerializerWorker<AltPixMSG>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, AltPixMSG inData)
        {
		    // MP is written before MID. The reader assumes this order, and a null in either field
		    // makes Write throw.
		    inBWriter.Write(inData.MP);
		    inBWriter.Write(inData.MID);
        }

		/// <summary>
		/// Read In-Memory with Memory Source
		/// </summary>
        public override AltPixMSG ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            AltPixMSG inData = new AltPixMSG ();
		    inData.MP = inReader.ReadString();
		    inData.MID = inReader.ReadString();
            return inData;
        }
    }
}
