/*
 * Decodes a message whose body is a single ushort, code. getCode returns 7436, which is 29 × 256 +
 * 12.
 */
using System.IO;

namespace Proto
{
    public class GiftBuyInvestmentPlanMsg_29_12
    {
        public ushort code;

        public static int getCode()
        {
            return 7436;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
