/*
 * Decodes a message that carries one unsigned 32-bit value, read big-endian into gold from the
 * stream's current position.
 */
using System.IO;

namespace Proto
{
    public class MarryAddGoldMsg_61_39
    {
        public uint gold;

        public static int getCode()
        {
            return 15655;
        }

        public void read(MemoryStream msdata)
        {
            gold = proto_util.readUInt(msdata);
        }
    }
}
