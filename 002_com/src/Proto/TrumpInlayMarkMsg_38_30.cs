/*
 * Decodes reply 9758 as a ushort code followed by a uint id. Both default to 0 before read.
 */
using Proto;
using System.IO;

/// <summary>
/// 烙印返回
/// </summary>
namespace Proto
{
    public class TrumpInlayMarkMsg_38_30
    {
		public ushort code = default(ushort);
		public uint id = default(uint);

		public TrumpInlayMarkMsg_38_30()
        {
        }

        public static int getCode()
        {
            return 9758;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
    }
}
