/*
 * Decodes a body made only of a two-byte unsigned code, read big-endian from the current stream
 * position.
 */
using System.IO;

namespace Proto
{
    public class PvpLdCancelMatchMsg_59_11
    {
        public ushort code;

        public static int getCode()
        {
            return 15115;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
