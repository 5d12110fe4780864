/*
 * Reads buff records from a binary message. read fills one record's fields in declaration order,
 * and readLoop reads a count and then that many records into the caller's list.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PBuff
    {
        public uint id;
        public byte lvl;
        public byte type;
        public byte isDebuff;
        public uint val;
        public uint lastEffectTime;

        /// <summary>
        /// Each call takes the next value from the stream, so the order here must match the
        /// sender's layout; moving one line shifts every later field.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            lvl = proto_util.readUByte(msdata);
            type = proto_util.readUByte(msdata);
            isDebuff = proto_util.readUByte(msdata);
            val = proto_util.readUInt(msdata);
            lastEffectTime = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PBuff> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PBuff item = new PBuff();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
