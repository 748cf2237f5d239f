/*
 * Serializes GetSocialDataFromFacebookIDResponse's list of Int32-to-string dictionaries as an
 * outer count, then, for each dictionary, its own count followed by its key-value pairs. The
 * reader rebuilds the dictionaries in list order.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	class GetSocialDataFromFacebookIDResponse_SerializerWork : BaseSerializerWorker<GetSocialDataFromFacebookIDResponse>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetSocialDataFromFacebookIDResponse inData)
		{
			inBWriter.Write(inData.r.Count);
			foreach (var i in inData.r)
			{
				inBWriter.Write(i.Count);
				foreach (var j in i)
				{
					// Pairs are written in the dictionary's enumeration order, and the reader does
					// not rely on that order.
					inBWriter.Write(j.Key);
					inBWriter.Write(j.Value);
				}
			}
		}

		public override GetSocialDataFromFacebookIDResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetSocialDataFromFacebookIDResponse retVal = new GetSocialDataFromFacebookIDResponse();
			int rSize = inReader.ReadInt32();
			if (rSize < 0)
				throw new InvalidDataException();
			retVal.r = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<System.Int32, System.String>>();
			for (int i = 0; i < rSize; i++)
			{
				// Each inner dictionary has its own count, which is read fresh for every outer
				// item.
				int r1Size = inReader.ReadInt32();
				if (r1Size < 0)
					throw new InvalidDataException();
				System.Collections.Generic.Dictionary<System.Int32, System.String> dict = new System.Collections.Generic.Dictionary<System.Int32, System.String>();
				for (int j = 0; j < r1Size; j++)
				{
					int key = inReader.ReadInt32();
					string val = inReader.ReadString();
					// Add throws ArgumentException if malformed input repeats a key within one
					// dictionary.
					dict.Add(key, val);
				}
				retVal.r.Add(dict);
			}
			return retVal;
		}
	}
}
