/*
 * Encodes a request body made of one big-endian 16-bit petId, two bytes long.
 */
using System.IO;

namespace Proto
{
    public class Module_21
    {
        public static void write_21_8(MemoryStream msdata, ushort petId)
        {
            proto_util.writeUShort(msdata, petId);
        }
    }
}
