/*
 * Decodes a five-byte body: state in the first byte, then time as a four-byte unsigned big-endian
 * value.
 */
using System.IO;

namespace Proto
{
    public class PvpLdStateMsg_59_1
    {
        public byte state;
        public uint time;

        public static int getCode()
        {
            return 15105;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
        }
    }
}
