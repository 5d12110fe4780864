/*
 * Decodes message 9760, which carries one uint soul value read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 魂值
/// </summary>
namespace Proto
{
    public class TrumpSoulMsg_38_32
    {
		public uint soul = default(uint);

		public TrumpSoulMsg_38_32()
        {
        }

        public static int getCode()
        {
            return 9760;
        }
				
  		public void read(MemoryStream msdata)
		{
			soul = proto_util.readUInt(msdata);
		}
    }
}
