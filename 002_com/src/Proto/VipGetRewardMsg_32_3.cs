/*
 * Decodes reply 8195, which holds only a ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 免费领取VIP礼包返回
/// </summary>
namespace Proto
{
    public class VipGetRewardMsg_32_3
    {
		public ushort code = default(ushort);

		public VipGetRewardMsg_32_3()
        {
        }

        public static int getCode()
        {
            return 8195;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
