/*
 * Decodes a ushort code and then a ushort id, read in that order. getCode gives 7437, which is 29
 * × 256 + 13.
 */
using System.IO;

namespace Proto
{
    public class GiftGetInvestmentPlanRewardMsg_29_13
    {
        public ushort code;
        public ushort id;

        public static int getCode()
        {
            return 7437;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUShort(msdata);
        }
    }
}
