/*
 * The request has no fields: writing emits no bytes, and reading just returns a new
 * GetDateFromServer without touching the stream.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetDateFromServer_SerializerWork : BaseSerializerWorker<GetDateFromServer> 
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetDateFromServer inData)
		{
		}

		public override GetDateFromServer ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetDateFromServer inData = new GetDateFromServer();
			return inData;
		}
	}
}
