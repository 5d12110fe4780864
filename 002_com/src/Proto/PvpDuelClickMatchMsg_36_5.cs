/*
 * Decodes reply 9221 as two ushort values read in order, code then waitTime. Because of its type,
 * waitTime ranges from 0 to 65535.
 */
using Proto;
using System.IO;

/// <summary>
/// 点击匹配返回
/// </summary>
namespace Proto
{
    public class PvpDuelClickMatchMsg_36_5
    {
		public ushort code = default(ushort);
		public ushort waitTime = default(ushort);

		public PvpDuelClickMatchMsg_36_5()
        {
        }

        public static int getCode()
        {
            return 9221;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			waitTime = proto_util.readUShort(msdata);
		}
    }
}
