/*
 * Decodes reply 9222, which is a single ushort code and nothing more.
 */
using Proto;
using System.IO;

/// <summary>
/// 取消匹配返回
/// </summary>
namespace Proto
{
    public class PvpDuelCancelMatchMsg_36_6
    {
		public ushort code = default(ushort);

		public PvpDuelCancelMatchMsg_36_6()
        {
        }

        public static int getCode()
        {
            return 9222;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
