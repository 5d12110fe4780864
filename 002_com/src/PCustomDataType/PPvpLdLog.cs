/*
 * Reads battle log entries from a binary message: each has a type, a time, a name, two title ids
 * and a score, and readLoop collects a counted run of them.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPvpLdLog
    {
        public byte type;
        public uint time;
        public string name = string.Empty;
        public uint titleId;
        public uint titleId1;
        public uint score;

        /// <summary>
        /// The string comes third, between the fixed-width fields, so a wrong width in type or time
        /// would misread the name and everything after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            titleId = proto_util.readUInt(msdata);
            titleId1 = proto_util.readUInt(msdata);
            score = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PPvpLdLog> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPvpLdLog item = new PPvpLdLog();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
