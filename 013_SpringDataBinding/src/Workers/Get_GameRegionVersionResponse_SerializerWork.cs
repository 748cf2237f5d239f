/*
 * Holds a single string V, written length-prefixed and read back with ReadString into a new
 * response object, so the encoded form is only that string.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class Get_GameRegionVersionResponse_SerializerWork : BaseSerializerWorker<Get_GameRegionVersionResponse> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Get_GameRegionVersionResponse inData)
		{
			inBWriter.Write(inData.V);
		}

		public override Get_GameRegionVersionResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			Get_GameRegionVersionResponse inData = new Get_GameRegionVersionResponse();
			 inData.V = inReader.ReadString();
			return inData;
		}
	}
}
