/*
 * Serializes GetFriendsResponse as two string lists, list i before list n, each written as an
 * Int32 count followed by that many length-prefixed strings. For example, i = ["a"] with n empty
 * gives 4 count bytes, 2 string bytes and 4 count bytes, 10 bytes in all.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetFriendsResponse_SerializerWork : BaseSerializerWorker<GetFriendsResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetFriendsResponse inData)
		{
			inBWriter.Write(inData.i.Count);
			for (int i = 0; i < inData.i.Count; i++)
			{
				inBWriter.Write(inData.i[i]);
			}
			inBWriter.Write(inData.n.Count);
			for (int i = 0; i < inData.n.Count; i++)
			{
				inBWriter.Write(inData.n[i]);
			}
		}

		public override GetFriendsResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetFriendsResponse retVal = new GetFriendsResponse();
			int iSize = inReader.ReadInt32();
			// A negative count can only come from bad input, so it stops the read before any list
			// is built.
			if (iSize < 0)
				throw new InvalidDataException();
			retVal.i = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < iSize; i++)
			{
				retVal.i.Add(inReader.ReadString());
			}
			int nSize = inReader.ReadInt32();
			if (nSize < 0)
				throw new InvalidDataException();
			retVal.n = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < nSize; i++)
			{
				retVal.n.Add(inReader.ReadString());
			}
			return retVal;
		}
	}
}
