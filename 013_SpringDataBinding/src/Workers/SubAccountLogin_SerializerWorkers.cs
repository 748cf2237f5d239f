/*
 * Binary serializers for SubAccount, Sub_Login and Sub_LoginResponse. Each pair of write and read
 * methods walks the fields in one fixed order, writing with BinaryWriter and reading back with the
 * BinaryReader call that matches each field's type. The stream carries no field names, so
 * reordering, adding or removing a field has to be done identically in both methods of the same
 * worker.
 */
namespace Spring.DataBinding.Workers{
public class SubAccount_SerializerWork : BaseSerializerWorker<Spring.DataBinding.Data.SubAccount>
{

	public override void WriteInMemory_WithMemory(ref System.IO.BinaryWriter inBWriter, Spring.DataBinding.Data.SubAccount inData)
	{
		// All four strings must be non-null, because BinaryWriter.Write(string) throws on null and
		// SubAccount sets no defaults.
		inBWriter.Write(inData.PID);
		inBWriter.Write(inData.SubAccountID);
		inBWriter.Write(inData.SubAccountName);
		inBWriter.Write(inData.SubAccountType);
	}
	//==============================
	public override Spring.DataBinding.Data.SubAccount ReadInMemory_WithMemory(ref System.IO.BinaryReader inReader)
	{
		Spring.DataBinding.Data.SubAccount aDataToReturn = new Spring.DataBinding.Data.SubAccount();
		aDataToReturn.PID = inReader.ReadString();
		aDataToReturn.SubAccountID = inReader.ReadString();
		aDataToReturn.SubAccountName = inReader.ReadString();
		aDataToReturn.SubAccountType = inReader.ReadString();
		return aDataToReturn;
	}
}

public class Sub_LoginResponse_SerializerWork : BaseSerializerWorker<Spring.DataBinding.Data.Sub_LoginResponse>
{

	public override void WriteInMemory_WithMemory(ref System.IO.BinaryWriter inBWriter, Spring.DataBinding.Data.Sub_LoginResponse inData)
	{
		// The integer SType goes first as four bytes, then NEW as one byte, before the two
		// length-prefixed strings.
		inBWriter.Write(inData.SType);
		inBWriter.Write(inData.NEW);
		inBWriter.Write(inData.PIXID);
		inBWriter.Write(inData.ATOK);
	}
	//==============================
	public override Spring.DataBinding.Data.Sub_LoginResponse ReadInMemory_WithMemory(ref System.IO.BinaryReader inReader)
	{
		Spring.DataBinding.Data.Sub_LoginResponse aDataToReturn = new Spring.DataBinding.Data.Sub_LoginResponse();
		aDataToReturn.SType = inReader.ReadInt32();
		aDataToReturn.NEW = inReader.ReadBoolean();
		aDataToReturn.PIXID = inReader.ReadString();
		aDataToReturn.ATOK = inReader.ReadString();
		return aDataToReturn;
	}
}

public class Sub_Login_SerializerWork : BaseSerializerWorker<Spring.DataBinding.Data.Sub_Login>
{

	public override void WriteInMemory_WithMemory(ref System.IO.BinaryWriter inBWriter, Spring.DataBinding.Data.Sub_Login inData)
	{
		inBWriter.Write(inData.SType);
		inBWriter.Write(inData.ATokenID);
		inBWriter.Write(inData.SubAccID);
		inBWriter.Write(inData.SubAcc);
		inBWriter.Write(inData.PIXID);
		inBWriter.Write(inData.REG);
	}
	//==============================
	public override Spring.DataBinding.Data.Sub_Login ReadInMemory_WithMemory(ref System.IO.BinaryReader inReader)
	{
		Spring.DataBinding.Data.Sub_Login aDataToReturn = new Spring.DataBinding.Data.Sub_Login();
		// ReadInt32 here and ReadBoolean for SubAcc mirror the writer's Write(int) and
		// Write(bool); reading SubAcc as anything other than one byte would shift every later
		// field.
		aDataToReturn.SType = inReader.ReadInt32();
		aDataToReturn.ATokenID = inReader.ReadString();
		aDataToReturn.SubAccID = inReader.ReadString();
		aDataToReturn.SubAcc = inReader.ReadBoolean();
		aDataToReturn.PIXID = inReader.ReadString();
		aDataToReturn.REG = inReader.ReadString();
		return aDataToReturn;
	}
}

}
