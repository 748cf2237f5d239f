/*
 * Binary serializers for three game event messages. Each worker's write method emits the fields
 * through a BinaryWriter in a fixed order. Its read method builds a new instance and reads the
 * same fields back in that exact order with the matching Read call. The stream holds no field
 * names or tags, so the two orders alone tie bytes to fields, and a stream that ends early makes
 * the reader throw EndOfStreamException.
 */
namespace Spring.DataBinding.Workers{
public class Set_GameEventParticipationRequest_SerializerWork : BaseSerializerWorker<Spring.DataBinding.Data.Set_GameEventParticipationRequest>
{

	public override void WriteInMemory_WithMemory(ref System.IO.BinaryWriter inBWriter, Spring.DataBinding.Data.Set_GameEventParticipationRequest inData)
	{
		// Write(string) emits a length prefix and then the characters, and throws
		// ArgumentNullException on null, so EID and ID must both be set before writing.
		inBWriter.Write(inData.EID);
		inBWriter.Write(inData.ID);
	}
	//==============================
	public override Spring.DataBinding.Data.Set_GameEventParticipationRequest ReadInMemory_WithMemory(ref System.IO.BinaryReader inReader)
	{
		Spring.DataBinding.Data.Set_GameEventParticipationRequest aDataToReturn = new Spring.DataBinding.Data.Set_GameEventParticipationRequest();
		aDataToReturn.EID = inReader.ReadString();
		aDataToReturn.ID = inReader.ReadString();
		return aDataToReturn;
	}
}

public class Set_GameEventSubmitEventRequest_Response_SerializerWork : BaseSerializerWorker<Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response>
{

	public override void WriteInMemory_WithMemory(ref System.IO.BinaryWriter inBWriter, Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response inData)
	{
		// A bool takes one byte, so this message's payload is exactly one byte long.
		inBWriter.Write(inData.Updated);
	}
	//==============================
	public override Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response ReadInMemory_WithMemory(ref System.IO.BinaryReader inReader)
	{
		Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response aDataToReturn = new Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response();
		aDataToReturn.Updated = inReader.ReadBoolean();
		return aDataToReturn;
	}
}

public class Set_GameEventSubmitEventRequest_SerializerWork : BaseSerializerWorker<Spring.DataBinding.Data.Set_GameEventSubmitEventRequest>
{

	public override void WriteInMemory_WithMemory(ref System.IO.BinaryWriter inBWriter, Spring.DataBinding.Data.Set_GameEventSubmitEventRequest inData)
	{
		inBWriter.Write(inData.EID);
		// SCORE is an int and takes four bytes; for example EID "e1" then SCORE 5 gives a 1-byte
		// length, 2 string bytes, then 4 integer bytes.
		inBWriter.Write(inData.SCORE);
		inBWriter.Write(inData.ID);
		inBWriter.Write(inData.UNAME);
		inBWriter.Write(inData.CID);
	}
	//==============================
	public override Spring.DataBinding.Data.Set_GameEventSubmitEventRequest ReadInMemory_WithMemory(ref System.IO.BinaryReader inReader)
	{
		Spring.DataBinding.Data.Set_GameEventSubmitEventRequest aDataToReturn = new Spring.DataBinding.Data.Set_GameEventSubmitEventRequest();
		aDataToReturn.EID = inReader.ReadString();
		// ReadInt32 must sit between the EID and ID reads to mirror the writer; moving it would
		// read string length bytes as part of the integer.
		aDataToReturn.SCORE = inReader.ReadInt32();
		aDataToReturn.ID = inReader.ReadString();
		aDataToReturn.UNAME = inReader.ReadString();
		aDataToReturn.CID = inReader.ReadString();
		return aDataToReturn;
	}
}

}
