/*
 * Decodes message 9217 as a uint score and a ushort myRank, then a list of PPvpDuelRank entries
 * read by PPvpDuelRank.readLoop.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 界面信息返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class PvpDuelPanelInfoMsg_36_1
    {
		public uint score = default(uint);
		public ushort myRank = default(ushort);
		public List<PPvpDuelRank> list = new List<PPvpDuelRank>();

		public PvpDuelPanelInfoMsg_36_1()
        {
        }

        public static int getCode()
        {
            return 9217;
        }
				
  		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
			myRank = proto_util.readUShort(msdata);
			// Uses the same entry reader as PvpDuelRankListMsg_36_4, so both messages share one
			// entry layout.
			PPvpDuelRank.readLoop(msdata, list);
		}
    }
}
