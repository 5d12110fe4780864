/*
 * Decodes message 7957 with a single field, code. Here code is read as a uint, while every other
 * code field in these messages is a ushort.
 */
using Proto;
using System.IO;

/// <summary>
/// 帮派膜拜信息
/// </summary>
namespace Proto
{
    public class GuildWorshipMsg_31_21
    {
		public uint code = default(uint);

		public GuildWorshipMsg_31_21()
        {
        }

        public static int getCode()
        {
            return 7957;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUInt(msdata);
		}
    }
}
