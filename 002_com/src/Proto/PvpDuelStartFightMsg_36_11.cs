/*
 * Decodes notice 9227 as a ushort code followed by a uint time, read in that order. Both are 0
 * before read runs.
 */
using Proto;
using System.IO;

/// <summary>
/// 开始战斗通知
/// </summary>
namespace Proto
{
    public class PvpDuelStartFightMsg_36_11
    {
		public ushort code = default(ushort);
		public uint time = default(uint);

		public PvpDuelStartFightMsg_36_11()
        {
        }

        public static int getCode()
        {
            return 9227;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
		}
    }
}
