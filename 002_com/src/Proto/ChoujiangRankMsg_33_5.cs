/*
 * Decodes ranking message 8453 in sequence from the same stream: three uint values (sec, diam,
 * wing), then the string oldFirst, then a list of PDrawRank entries.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 抽奖榜
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class ChoujiangRankMsg_33_5
    {
		public uint sec = default(uint);
		public uint diam = default(uint);
		public uint wing = default(uint);
		/// <summary>
		/// Starts as string.Empty rather than null, so it holds a usable value before read runs.
		/// </summary>
		public string oldFirst = string.Empty;
		public List<PDrawRank> rankList = new List<PDrawRank>();

		public ChoujiangRankMsg_33_5()
        {
        }

        public static int getCode()
        {
            return 8453;
        }
				
  		public void read(MemoryStream msdata)
		{
			sec = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			oldFirst = proto_util.readString(msdata);
			PDrawRank.readLoop(msdata, rankList);
		}
    }
}
