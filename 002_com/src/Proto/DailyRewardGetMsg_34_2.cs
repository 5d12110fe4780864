/*
 * Decodes reply 8706, which holds only a ushort code read straight from the stream. The code stays
 * 0 until read runs.
 */
using Proto;
using System.IO;

/// <summary>
/// 领取返回
/// </summary>
namespace Proto
{
    public class DailyRewardGetMsg_34_2
    {
		public ushort code = default(ushort);

		public DailyRewardGetMsg_34_2()
        {
        }

        public static int getCode()
        {
            return 8706;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
