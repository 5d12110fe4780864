/*
 * Decodes code as a ushort, id as a uint and index as a byte, strictly in that order. getCode
 * returns 7440, which is 29 × 256 + 16.
 */
using System.IO;

namespace Proto
{
    public class GiftGetPayActivityRewardMsg_29_16
    {
        public ushort code;
        public uint id;
        public byte index;

        public static int getCode()
        {
            return 7440;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);
        }
    }
}
