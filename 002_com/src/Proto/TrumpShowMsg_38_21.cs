/*
 * Decodes message 9749 as a fixed sequence of thirteen fields, mixing ushort, ulong, string, uint
 * and byte reads in declared order. Every field after the first depends on the reads before it
 * having consumed exactly their share of the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 查看天赋返回
/// </summary>
namespace Proto
{
    public class TrumpShowMsg_38_21
    {
		public ushort code = default(ushort);
		public ulong roleId = default(ulong);
		public string name = string.Empty;
		public uint fightPoint = default(uint);
		public byte sex = default(byte);
		public byte job = default(byte);
		public byte lvl = default(byte);
		public byte vip = default(byte);
		public uint id = default(uint);
		public byte quality = default(byte);
		/// <summary>
		/// star is a uint here, while TrumpPromoteStarMsg_38_3 reads its star as a byte.
		/// </summary>
		public uint star = default(uint);
		public uint trumpId = default(uint);
		public byte chatType = default(byte);

		public TrumpShowMsg_38_21()
        {
        }

        public static int getCode()
        {
            return 9749;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			// The string is the third field, so every field after it depends on readString leaving
			// the stream at the right position.
			name = proto_util.readString(msdata);
			fightPoint = proto_util.readUInt(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
			vip = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			quality = proto_util.readUByte(msdata);
			star = proto_util.readUInt(msdata);
			trumpId = proto_util.readUInt(msdata);
			chatType = proto_util.readUByte(msdata);
		}
    }
}
