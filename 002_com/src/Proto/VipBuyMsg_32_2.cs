/*
 * Decodes reply 8194, which consists of one ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 购买功能返回
/// </summary>
namespace Proto
{
    public class VipBuyMsg_32_2
    {
		public ushort code = default(ushort);

		public VipBuyMsg_32_2()
        {
        }

        public static int getCode()
        {
            return 8194;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
