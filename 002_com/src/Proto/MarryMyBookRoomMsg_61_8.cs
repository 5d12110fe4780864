/*
 * Decodes one big-endian unsigned 16-bit value into roomId; the bytes 01 02 give 258.
 */
using System.IO;

namespace Proto
{
    public class MarryMyBookRoomMsg_61_8
    {
        public ushort roomId;

        public static int getCode()
        {
            return 15624;
        }

        public void read(MemoryStream msdata)
        {
            roomId = proto_util.readUShort(msdata);
        }
    }
}
