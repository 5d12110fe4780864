/*
 * Decodes a five-byte body: one byte for state, then remainTime as a four-byte unsigned big-endian
 * value.
 */
using System.IO;

namespace Proto
{
    public class ZifuStateMsg_60_2
    {
        public byte state;
        public uint remainTime;

        public static int getCode()
        {
            return 15362;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            remainTime = proto_util.readUInt(msdata);
        }
    }
}
