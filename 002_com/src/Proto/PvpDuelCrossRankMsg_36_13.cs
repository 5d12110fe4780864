/*
 * Decodes message 9229 in order: page and pageSum as bytes, myRank as a ushort, and then a list of
 * PCrossPvpDuelRank entries read into list.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 跨服排行榜信息
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class PvpDuelCrossRankMsg_36_13
    {
		/// <summary>
		/// page and pageSum are both bytes, so each is limited to 0–255.
		/// </summary>
		public byte page = default(byte);
		public byte pageSum = default(byte);
		public ushort myRank = default(ushort);
		public List<PCrossPvpDuelRank> list = new List<PCrossPvpDuelRank>();

		public PvpDuelCrossRankMsg_36_13()
        {
        }

        public static int getCode()
        {
            return 9229;
        }
				
  		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			myRank = proto_util.readUShort(msdata);
			PCrossPvpDuelRank.readLoop(msdata, list);
		}
    }
}
