/*
 * Decodes message 8705 as a list of PDailyRewardInfo entries. It hands both the stream and the
 * list to PDailyRewardInfo.readLoop, which does all the parsing.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 日常累计奖励信息
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class DailyRewardInfoMsg_34_1
    {
		public List<PDailyRewardInfo> list = new List<PDailyRewardInfo>();

		public DailyRewardInfoMsg_34_1()
        {
        }

        public static int getCode()
        {
            return 8705;
        }
				
  		public void read(MemoryStream msdata)
		{
			PDailyRewardInfo.readLoop(msdata, list);
		}
    }
}
