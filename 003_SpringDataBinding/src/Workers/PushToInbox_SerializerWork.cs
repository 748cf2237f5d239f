/*
 * Serializes PushToInbox as a nested PixPackage, handed to the worker-based helpers in Utils,
 * followed by a length-prefixed string. The nested package has to be read in full before the
 * string.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class PushToInbox_SerializerWork : BaseSerializerWorker<PushToInbox>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, PushToInbox inData)
		{
			Utils.SerializeWithWorker(ref inBWriter, inData.p);
			inBWriter.Write(inData.r);
		}

		public override PushToInbox ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			PushToInbox retVal = new PushToInbox();
			retVal.p = Utils.DeserializeWithWorker<PixPackage>(ref inReader);
			retVal.r = inReader.ReadString();
			return retVal;
		}
	}
}
