/*
 * Decodes match reply 9223 in a fixed sequence: ushort code, byte group, ulong otherId, byte job,
 * and then the string name.
 */
using Proto;
using System.IO;

/// <summary>
/// 匹配结果返回
/// </summary>
namespace Proto
{
    public class PvpDuelMatchResultMsg_36_7
    {
		public ushort code = default(ushort);
		public byte group = default(byte);
		public ulong otherId = default(ulong);
		public byte job = default(byte);
		/// <summary>
		/// Read last. It stays string.Empty, not null, until read assigns it.
		/// </summary>
		public string name = string.Empty;

		public PvpDuelMatchResultMsg_36_7()
        {
        }

        public static int getCode()
        {
            return 9223;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			group = proto_util.readUByte(msdata);
			otherId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
		}
    }
}
