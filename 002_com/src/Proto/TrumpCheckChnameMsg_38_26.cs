/*
 * Decodes reply 9754, which consists of one ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 检测昵称返回
/// </summary>
namespace Proto
{
    public class TrumpCheckChnameMsg_38_26
    {
		public ushort code = default(ushort);

		public TrumpCheckChnameMsg_38_26()
        {
        }

        public static int getCode()
        {
            return 9754;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
