/*
 * Writes the three strings GC, RC and DC in that order, each with BinaryWriter's length prefix.
 * The reader assigns them in the same order, so a swap on one side would silently exchange the
 * values.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameRegionVersion_SerializerWork : BaseSerializerWorker<Get_GameRegionVersion> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameRegionVersion inData)
		{
			inBWriter.Write(inData.GC);
			inBWriter.Write(inData.RC);
			inBWriter.Write(inData.DC);
		}

		public override Get_GameRegionVersion ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameRegionVersion inData = new Get_GameRegionVersion();
			 inData.GC = inReader.ReadString();
			 inData.RC = inReader.ReadString();
			 inData.DC = inReader.ReadString();
			return inData;
		}
	}
}
