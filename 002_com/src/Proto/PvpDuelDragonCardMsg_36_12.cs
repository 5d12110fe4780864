/*
 * Decodes message 9228, which carries a single uint dragonCard value read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 龙卷阵点数改变
/// </summary>
namespace Proto
{
    public class PvpDuelDragonCardMsg_36_12
    {
		public uint dragonCard = default(uint);

		public PvpDuelDragonCardMsg_36_12()
        {
        }

        public static int getCode()
        {
            return 9228;
        }
				
  		public void read(MemoryStream msdata)
		{
			dragonCard = proto_util.readUInt(msdata);
		}
    }
}
