/*
 * Decodes a two-byte code, one byte for updateTimes, then showList as a count-prefixed run of
 * two-byte values; a count of 00 03 reads six more bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PowerStarUpdateMsg_57_3
    {
        public ushort code;
        public byte updateTimes;
        public List<ushort> showList = new List<ushort>();

        public static int getCode()
        {
            return 14595;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            updateTimes = proto_util.readUByte(msdata);
            proto_util.readLoopUShort(msdata, showList);
        }
    }
}
