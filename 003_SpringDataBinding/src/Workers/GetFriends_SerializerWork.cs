using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	/// <summary>
	/// Carries the single string p.
	/// </summary>
	public class GetFriends_SerializerWork : BaseSerializerWorker<GetFriends>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetFriends inData)
		{
			// The reader pulls back exactly one length-prefixed string.
			inBWriter.Write(inData.p);
		}

		public override GetFriends ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetFriends retVal = new GetFriends();
			retVal.p = inReader.ReadString();
			return retVal;
		}
	}
}
