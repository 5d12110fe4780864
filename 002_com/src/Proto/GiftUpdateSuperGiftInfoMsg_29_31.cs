/*
 * Decodes a uint id followed by three single bytes, index, count and state, in that order; count
 * here is a plain field, not a list length. getCode returns 7455, which is 29 × 256 + 31.
 */
using System.IO;

namespace Proto
{
    public class GiftUpdateSuperGiftInfoMsg_29_31
    {
        public uint id;
        public byte index;
        public byte count;
        public byte state;

        public static int getCode()
        {
            return 7455;
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);
            count = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }
    }
}
