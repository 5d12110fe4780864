/*
 * Decodes a ushort code followed by a byte rewardState. getCode gives 7471, which is 29 × 256 +
 * 47.
 */
using System.IO;

namespace Proto
{
    public class GiftSdkBindRewardMsg_29_47
    {
        public ushort code;
        public byte rewardState;

        public static int getCode()
        {
            return 7471;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            rewardState = proto_util.readUByte(msdata);
        }
    }
}
