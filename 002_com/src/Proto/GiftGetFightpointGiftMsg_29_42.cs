/*
 * Decodes a ushort code, then type as a uint rather than the byte used by similar messages here.
 * getCode gives 7466, which is 29 × 256 + 42.
 */
using System.IO;

namespace Proto
{
    public class GiftGetFightpointGiftMsg_29_42
    {
        public ushort code;
        public uint type;

        public static int getCode()
        {
            return 7466;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUInt(msdata);
        }
    }
}
