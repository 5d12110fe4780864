/*
 * Decodes message 7979, which carries one uint devotion value. devotion is 0 until read runs.
 */
using Proto;
using System.IO;

/// <summary>
/// 捐献度更新
/// </summary>
namespace Proto
{
    public class GuildUpdateDevotionMsg_31_43
    {
		public uint devotion = default(uint);

		public GuildUpdateDevotionMsg_31_43()
        {
        }

        public static int getCode()
        {
            return 7979;
        }
				
  		public void read(MemoryStream msdata)
		{
			devotion = proto_util.readUInt(msdata);
		}
    }
}
