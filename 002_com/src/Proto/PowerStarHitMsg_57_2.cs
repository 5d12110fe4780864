/*
 * Decodes a result code, one byte for remTimes, two lists of ushort values and a final recoIndex
 * byte, in that order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PowerStarHitMsg_57_2
    {
        public ushort code;
        public byte remTimes;
        public List<ushort> showList = new List<ushort>();
        public List<ushort> recoList = new List<ushort>();
        public byte recoIndex;

        public static int getCode()
        {
            return 14594;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            remTimes = proto_util.readUByte(msdata);
            // Each list is a signed 16-bit count followed by that many two-byte values. The two
            // lists sit back to back, so recoIndex is read only after both.
            proto_util.readLoopUShort(msdata, showList);
            proto_util.readLoopUShort(msdata, recoList);
            recoIndex = proto_util.readUByte(msdata);
        }
    }
}
