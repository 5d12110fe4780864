/*
 * Decodes a message whose body is one ushort, num. getCode returns 14850, which is 58 × 256 + 2.
 */
using System.IO;

namespace Proto
{
    public class FieldBossEnemyNumMsg_58_2
    {
        public ushort num;

        public static int getCode()
        {
            return 14850;
        }

        public void read(MemoryStream msdata)
        {
            num = proto_util.readUShort(msdata);
        }
    }
}
