/*
 * Decodes update 8707 as one PDailyRewardInfo. It reuses the instance created at construction and
 * lets that record's own read method parse the bytes.
 */
using Proto;
using System.IO;

/// <summary>
/// 累计奖励更新
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class DailyRewardRewardUpdateMsg_34_3
    {
		public PDailyRewardInfo info = new PDailyRewardInfo();

		public DailyRewardRewardUpdateMsg_34_3()
        {
        }

        public static int getCode()
        {
            return 8707;
        }
				
  		public void read(MemoryStream msdata)
		{
			info.read(msdata);
		}
    }
}
