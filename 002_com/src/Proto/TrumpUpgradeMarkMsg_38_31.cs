/*
 * Decodes reply 9759, which holds just a ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 升级返回
/// </summary>
namespace Proto
{
    public class TrumpUpgradeMarkMsg_38_31
    {
		public ushort code = default(ushort);

		public TrumpUpgradeMarkMsg_38_31()
        {
        }

        public static int getCode()
        {
            return 9759;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
