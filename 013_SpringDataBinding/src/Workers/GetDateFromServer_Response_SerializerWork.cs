/*
 * Sends DTIME as its 64-bit tick count and rebuilds it with the DateTime(long) constructor; the
 * Kind flag is not stored, so a read value comes back as DateTimeKind.Unspecified.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetDateFromServer_Response_SerializerWork : BaseSerializerWorker<GetDateFromServer_Response> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetDateFromServer_Response inData)
		{
			inBWriter.Write((long)inData.DTIME.Ticks);
		}

		public override GetDateFromServer_Response ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetDateFromServer_Response inData = new GetDateFromServer_Response();
			 inData.DTIME = new DateTime(inReader.ReadInt64());
			return inData;
		}
	}
}
