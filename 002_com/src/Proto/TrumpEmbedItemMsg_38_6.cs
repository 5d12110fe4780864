/*
 * Decodes reply 9734 in order: ushort code, uint id, byte pos, uint itemId.
 */
using Proto;
using System.IO;

/// <summary>
/// 炼魂返回
/// </summary>
namespace Proto
{
    public class TrumpEmbedItemMsg_38_6
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		/// <summary>
		/// pos is a byte, so it ranges 0–255. It sits between two uint reads, so its width decides
		/// where itemId is read from.
		/// </summary>
		public byte pos = default(byte);
		public uint itemId = default(uint);

		public TrumpEmbedItemMsg_38_6()
        {
        }

        public static int getCode()
        {
            return 9734;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			pos = proto_util.readUByte(msdata);
			itemId = proto_util.readUInt(msdata);
		}
    }
}
