/*
 * Decodes message 8965 into three values read in sequence from one stream: a byte type, a ulong
 * objectId and a uint state. Because of those types, objectId can hold 64-bit ids while type stays
 * within 0–255.
 */
using Proto;
using System.IO;

/// <summary>
/// （怪）怪状态修改
/// （玩家）角色状态修改
/// </summary>
namespace Proto
{
    public class BuffUpdateStateMsg_35_5
    {
		public byte type = default(byte);
		public ulong objectId = default(ulong);
		public uint state = default(uint);

		public BuffUpdateStateMsg_35_5()
        {
        }

        public static int getCode()
        {
            return 8965;
        }
				
  		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			objectId = proto_util.readULong(msdata);
			state = proto_util.readUInt(msdata);
		}
    }
}
