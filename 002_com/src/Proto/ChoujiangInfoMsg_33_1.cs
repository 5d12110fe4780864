/*
 * Decodes message 8449 into three numbers read in order. goldFreeTimes is a ushort (0–65535), and
 * goldFreeCd and diamFreeCd are uint values; all three are 0 before read.
 */
using Proto;
using System.IO;

/// <summary>
/// 抽奖信息
/// </summary>
namespace Proto
{
    public class ChoujiangInfoMsg_33_1
    {
		public ushort goldFreeTimes = default(ushort);
		public uint goldFreeCd = default(uint);
		public uint diamFreeCd = default(uint);

		public ChoujiangInfoMsg_33_1()
        {
        }

        public static int getCode()
        {
            return 8449;
        }
				
  		public void read(MemoryStream msdata)
		{
			goldFreeTimes = proto_util.readUShort(msdata);
			goldFreeCd = proto_util.readUInt(msdata);
			diamFreeCd = proto_util.readUInt(msdata);
		}
    }
}
