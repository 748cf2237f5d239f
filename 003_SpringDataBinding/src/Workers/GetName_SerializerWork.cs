/*
 * Writes the single string field of GetName and reads it back with ReadString into a newly created
 * GetName.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetName_SerializerWork : BaseSerializerWorker<GetName>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetName inData)
		{
			inBWriter.Write(inData.p);
		}

		public override GetName ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetName retVal = new GetName();
			retVal.p = inReader.ReadString();
			return retVal;
		}
	}
}
