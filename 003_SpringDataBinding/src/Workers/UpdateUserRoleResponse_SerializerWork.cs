/*
 * Writes and reads UpdateUserRoleResponse as a single byte for its bool, with the same layout as
 * UpdateNameResponse's worker.
 */
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class UpdateUserRoleResponse_SerializerWork : BaseSerializerWorker <UpdateUserRoleResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, UpdateUserRoleResponse inData)
		{
			inBWriter.Write(inData.s);
		}

		public override UpdateUserRoleResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			UpdateUserRoleResponse DataUpdateUserRoleResponse = new UpdateUserRoleResponse();

			// ReadBoolean consumes exactly one byte, so the reader ends just past this message.
			DataUpdateUserRoleResponse.s = inReader.ReadBoolean();

			return DataUpdateUserRoleResponse;
		}
	}
}
