/*
 * Decodes a message whose body is one uint, ratio. getCode gives 14851, which is 58 × 256 + 3.
 */
using System.IO;

namespace Proto
{
    public class FieldBossHurtRatioMsg_58_3
    {
        public uint ratio;

        public static int getCode()
        {
            return 14851;
        }

        public void read(MemoryStream msdata)
        {
            ratio = proto_util.readUInt(msdata);
        }
    }
}
