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
    public class AddSACRes_SerializerWork : BaseSerializerWorker<AddSACRes>
    {
		/// <summary>
		/// Write In-Memory with Memory Source
		/// </summary>
        public override void WriteInMemory_WithMemory( ref BinaryWriter inBWriter, AddSACRes inData)
        {
		    // The enum is written as a 32-bit int and read back with a cast, so changing
		    // SACResponse's underlying values changes how existing data is read.
		    inBWriter.Write((int)inData.SACRes);
		    // Strings are length-prefixed by BinaryWriter, and a null string makes Write throw, so
		    // PID and Message must be set before writing.
		    inBWriter.Write(inData.PID);
		    inBWriter.Write(inData.Message);
        }

		/// <summary>
		/// Read In-Memory with Memory Source
		/// </summary>
        public override AddSACRes ReadInMemory_WithMemory( ref BinaryReader inReader)
        {
            AddSACRes inData = new AddSACRes ();
		    // The read order must match the write order exactly, because the format has no field
		    // names or tags.
		    inData.SACRes = (SACResponse)inReader.ReadInt32();
		    inData.PID = inReader.ReadString();
		    inData.Message = inReader.ReadString();
            return inData;
        }
    }
}
