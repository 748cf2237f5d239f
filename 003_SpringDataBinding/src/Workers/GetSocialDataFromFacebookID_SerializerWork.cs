/*
 * Serializes GetSocialDataFromFacebookID's string list f as an Int32 count followed by each
 * string, and reads it back into a new list.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	class GetSocialDataFromFacebookID_SerializerWork : BaseSerializerWorker<GetSocialDataFromFacebookID>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetSocialDataFromFacebookID inData)
		{
			inBWriter.Write(inData.f.Count);
			foreach (var i in inData.f)
			{
				inBWriter.Write(i);
			}
		}

		public override GetSocialDataFromFacebookID ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetSocialDataFromFacebookID retVal = new GetSocialDataFromFacebookID();
			int fSize = inReader.ReadInt32();
			// Only negative counts are rejected; a count of 0 yields an empty, non-null list.
			if (fSize < 0)
				throw new InvalidDataException();
			retVal.f = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < fSize; i++)
			{
				retVal.f.Add(inReader.ReadString());
			}
			return retVal;
		}
	}
}
