/*
 * Decodes reply 9739 as a ushort code followed by a uint id. Both are 0 until read runs.
 */
using Proto;
using System.IO;

/// <summary>
/// 添加驯兽经验
/// </summary>
namespace Proto
{
    public class TrumpAddExpMsg_38_11
    {
		public ushort code = default(ushort);
		public uint id = default(uint);

		public TrumpAddExpMsg_38_11()
        {
        }

        public static int getCode()
        {
            return 9739;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
    }
}
