/*
 * Decodes reply 9226, which holds only a ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 准备完成返回
/// </summary>
namespace Proto
{
    public class PvpDuelReadyMsg_36_10
    {
		public ushort code = default(ushort);

		public PvpDuelReadyMsg_36_10()
        {
        }

        public static int getCode()
        {
            return 9226;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
