/*
 * Decodes reply 9474 as two ushort values read in order, code then id. Swapping the reads would
 * exchange their values.
 */
using Proto;
using System.IO;

/// <summary>
/// 领奖返回
/// </summary>
namespace Proto
{
    public class AchieveGetRewardMsg_37_2
    {
		public ushort code = default(ushort);
		public ushort id = default(ushort);

		public AchieveGetRewardMsg_37_2()
        {
        }

        public static int getCode()
        {
            return 9474;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
		}
    }
}
