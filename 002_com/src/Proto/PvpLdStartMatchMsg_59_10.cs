/*
 * Decodes a six-byte body: a two-byte code followed by a four-byte cd, both unsigned and
 * big-endian.
 */
using System.IO;

namespace Proto
{
    public class PvpLdStartMatchMsg_59_10
    {
        public ushort code;
        public uint cd;

        public static int getCode()
        {
            return 15114;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            cd = proto_util.readUInt(msdata);
        }
    }
}
