/*
 * Decodes message 9218 as a byte state followed by a uint countdownTime. Its type limits state to
 * 0–255.
 */
using Proto;
using System.IO;

/// <summary>
/// 状态变更返回
/// </summary>
namespace Proto
{
    public class PvpDuelActivityStateMsg_36_2
    {
		public byte state = default(byte);
		public uint countdownTime = default(uint);

		public PvpDuelActivityStateMsg_36_2()
        {
        }

        public static int getCode()
        {
            return 9218;
        }
				
  		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			countdownTime = proto_util.readUInt(msdata);
		}
    }
}
