/*
 * Decodes reply 9761 as five values read in order: a ushort code, a uint id, and then three ushort
 * fields, markId, time and markSoul.
 */
using Proto;
using System.IO;

/// <summary>
/// 十连召唤返回
/// </summary>
namespace Proto
{
    public class TrumpCallMarkTenMsg_38_33
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		public ushort markId = default(ushort);
		/// <summary>
		/// Like every field here except id, time is a ushort and is capped at 65535.
		/// </summary>
		public ushort time = default(ushort);
		public ushort markSoul = default(ushort);

		public TrumpCallMarkTenMsg_38_33()
        {
        }

        public static int getCode()
        {
            return 9761;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
			time = proto_util.readUShort(msdata);
			markSoul = proto_util.readUShort(msdata);
		}
    }
}
