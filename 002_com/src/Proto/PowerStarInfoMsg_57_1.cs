/*
 * Decodes three single-byte counters, two count-prefixed ushort lists and a trailing recoIndex
 * byte, each read advancing the stream past the previous field.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PowerStarInfoMsg_57_1
    {
        public byte remTimes;
        public byte remBuyTimes;
        public byte updateTimes;
        public List<ushort> showList = new List<ushort>();
        public List<ushort> recoList = new List<ushort>();
        public byte recoIndex;

        public static int getCode()
        {
            return 14593;
        }

        public void read(MemoryStream msdata)
        {
            remTimes = proto_util.readUByte(msdata);
            remBuyTimes = proto_util.readUByte(msdata);
            updateTimes = proto_util.readUByte(msdata);
            // showList and recoList start empty and are only appended to, so reading twice into
            // the same instance doubles their contents.
            proto_util.readLoopUShort(msdata, showList);
            proto_util.readLoopUShort(msdata, recoList);
            recoIndex = proto_util.readUByte(msdata);
        }
    }
}
