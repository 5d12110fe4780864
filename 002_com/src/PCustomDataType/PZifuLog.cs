/*
 * Decodes a log entry made of type, time, a nested PZifuAttack that reads its own fields and
 * lists, and a trailing robbedReward list. readLoop decodes a counted sequence of these entries.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PZifuLog
    {
        public byte type;
        public uint time;
        public PZifuAttack attackInfo = new PZifuAttack();
        public List<PKeyValue> robbedReward = new List<PKeyValue>();

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
            // attackInfo sits in the middle of the record, so its read must finish before
            // robbedReward is read.
            attackInfo.read(msdata);
            PKeyValue.readLoop(msdata, robbedReward);
        }

        public static void readLoop(MemoryStream msdata, List<PZifuLog> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PZifuLog item = new PZifuLog();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
