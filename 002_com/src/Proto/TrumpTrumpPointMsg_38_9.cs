/*
 * Decodes message 9737 as a uint trumpPoint, a uint countdown, a byte remainTimes and a ushort
 * nextPrice, read in that order.
 */
using Proto;
using System.IO;

/// <summary>
/// 天赋点信息返回
/// </summary>
namespace Proto
{
    public class TrumpTrumpPointMsg_38_9
    {
		public uint trumpPoint = default(uint);
		public uint countdown = default(uint);
		/// <summary>
		/// remainTimes is a byte, so it ranges 0–255. Its width decides where nextPrice is read
		/// from.
		/// </summary>
		public byte remainTimes = default(byte);
		public ushort nextPrice = default(ushort);

		public TrumpTrumpPointMsg_38_9()
        {
        }

        public static int getCode()
        {
            return 9737;
        }
				
  		public void read(MemoryStream msdata)
		{
			trumpPoint = proto_util.readUInt(msdata);
			countdown = proto_util.readUInt(msdata);
			remainTimes = proto_util.readUByte(msdata);
			nextPrice = proto_util.readUShort(msdata);
		}
    }
}
