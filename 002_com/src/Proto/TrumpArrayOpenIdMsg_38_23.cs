/*
 * Decodes message 9751 as two bytes read in order, group then set. Each is limited to 0–255 by its
 * type.
 */
using Proto;
using System.IO;

/// <summary>
/// 开启抽卡界面ID
/// </summary>
namespace Proto
{
    public class TrumpArrayOpenIdMsg_38_23
    {
		public byte group = default(byte);
		public byte set = default(byte);

		public TrumpArrayOpenIdMsg_38_23()
        {
        }

        public static int getCode()
        {
            return 9751;
        }
				
  		public void read(MemoryStream msdata)
		{
			group = proto_util.readUByte(msdata);
			set = proto_util.readUByte(msdata);
		}
    }
}
