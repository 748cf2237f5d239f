/*
 * Serializes GetLeaderboard as a string, two Int32 values, the LeaderboardType enum as an Int32,
 * and a counted string list, and reads them back in that order.
 */
using System;
using System.IO;
using Spring.DataBinding.Data;

namespace Spring.DataBinding.Workers
{
	public class GetLeaderboard_SerializerWork : BaseSerializerWorker<GetLeaderboard>
	{
		public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, GetLeaderboard inData)
		{
			inBWriter.Write(inData.i);
			inBWriter.Write(inData.n);
			inBWriter.Write(inData.s);
			inBWriter.Write((System.Int32)inData.t);
			inBWriter.Write(inData.g.Count);
			for (int i = 0; i < inData.g.Count; i++)
			{
				inBWriter.Write(inData.g[i]);
			}
		}

		public override GetLeaderboard ReadInMemory_WithMemory(ref BinaryReader inReader)
		{
			GetLeaderboard retVal = new GetLeaderboard();
			retVal.i = inReader.ReadString();
			retVal.n = inReader.ReadInt32();
			retVal.s = inReader.ReadInt32();
			// Any Int32 is cast back to LeaderboardType without a range check, so an undefined
			// number becomes an enum value with no named member.
			retVal.t = (Spring.DataBinding.Data.LeaderboardType)inReader.ReadInt32();
			int gSize = inReader.ReadInt32();
			if (gSize < 0)
				throw new InvalidDataException();
			retVal.g = new System.Collections.Generic.List<System.String>();
			for (int i = 0; i < gSize; i++)
			{
				retVal.g.Add(inReader.ReadString());
			}
			return retVal;
		}
	}
}
