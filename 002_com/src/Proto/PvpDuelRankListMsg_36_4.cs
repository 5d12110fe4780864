/*
 * Decodes message 9220 as a bare list of PPvpDuelRank entries. This is the same entry type
 * PvpDuelPanelInfoMsg_36_1 reads after its header fields.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 排行榜信息返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class PvpDuelRankListMsg_36_4
    {
		public List<PPvpDuelRank> list = new List<PPvpDuelRank>();

		public PvpDuelRankListMsg_36_4()
        {
        }

        public static int getCode()
        {
            return 9220;
        }
				
  		public void read(MemoryStream msdata)
		{
			PPvpDuelRank.readLoop(msdata, list);
		}
    }
}
