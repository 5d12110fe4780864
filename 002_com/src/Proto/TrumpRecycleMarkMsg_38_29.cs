/*
 * Decodes reply 9757 as a ushort code followed by a uint id, read in that order from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 回收返回
/// </summary>
namespace Proto
{
    public class TrumpRecycleMarkMsg_38_29
    {
		public ushort code = default(ushort);
		public uint id = default(uint);

		public TrumpRecycleMarkMsg_38_29()
        {
        }

        public static int getCode()
        {
            return 9757;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
    }
}
