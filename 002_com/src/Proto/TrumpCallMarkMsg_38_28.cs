/*
 * Decodes reply 9756 in order: ushort code, uint id, ushort markId. Changing that order would
 * assign bytes to the wrong fields.
 */
using Proto;
using System.IO;

/// <summary>
/// 召唤返回
/// </summary>
namespace Proto
{
    public class TrumpCallMarkMsg_38_28
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		public ushort markId = default(ushort);

		public TrumpCallMarkMsg_38_28()
        {
        }

        public static int getCode()
        {
            return 9756;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
		}
    }
}
