/*
 * Decodes reply 9738, which holds one ushort code read directly from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 附魔返回
/// </summary>
namespace Proto
{
    public class TrumpAddTrumpPointMsg_38_10
    {
		public ushort code = default(ushort);

		public TrumpAddTrumpPointMsg_38_10()
        {
        }

        public static int getCode()
        {
            return 9738;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
