/*
 * Decodes a three-byte body: a two-byte unsigned code, then attackMax as a single unsigned byte.
 */
using System.IO;

namespace Proto
{
    public class ZifuBuyAttackNumMsg_60_14
    {
        public ushort code;
        public byte attackMax;

        public static int getCode()
        {
            return 15374;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            attackMax = proto_util.readUByte(msdata);
        }
    }
}
