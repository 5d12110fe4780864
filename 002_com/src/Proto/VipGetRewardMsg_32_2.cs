/*
 * Decodes reply 8194 as a ushort code followed by a byte vip, which its type limits to 0–255.
 */
using Proto;
using System.IO;

/// <summary>
/// VIP礼包领取返回
/// </summary>
namespace Proto
{
    public class VipGetRewardMsg_32_2
    {
		public ushort code = default(ushort);
		public byte vip = default(byte);

		public VipGetRewardMsg_32_2()
        {
        }

        public static int getCode()
        {
            return 8194;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
		}
    }
}
