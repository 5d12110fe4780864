/*
 * Reads dungeon map records from a binary message: each holds a map id, a grade and two counts,
 * and readLoop collects a counted run of them.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PDungeonMapInfo
    {
        public uint mapid;
        public byte grade;
        public byte enterCount;
        public byte resetCount;

        /// <summary>
        /// The map id is read first, then three single-byte values, so grade, enterCount and
        /// resetCount can each only hold 0 to 255.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            enterCount = proto_util.readUByte(msdata);
            resetCount = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PDungeonMapInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDungeonMapInfo item = new PDungeonMapInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
