/*
 * Reads random boss records from a binary message. read fills one boss's state, birth time, entry
 * count, bets and reward in a fixed order, and readLoop reads a count and then that many records
 * into the caller's list.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRandomBoss
    {
        public ushort id;
        public byte bossState;
        public uint bornBoss;
        public byte bornHour;
        public byte bornMin;
        public byte restEnterTimes;
        public List<uint> betBoss = new List<uint>();
        public byte betRate;
        public byte rewardState;
        public string rewardInfo = string.Empty;

        /// <summary>
        /// bornHour and bornMin are single bytes, as are restEnterTimes, betRate and rewardState,
        /// so each holds 0 to 255.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUShort(msdata);
            bossState = proto_util.readUByte(msdata);
            bornBoss = proto_util.readUInt(msdata);
            bornHour = proto_util.readUByte(msdata);
            bornMin = proto_util.readUByte(msdata);
            restEnterTimes = proto_util.readUByte(msdata);
            // betBoss is a counted list of unsigned ints in the middle of the fixed fields, so
            // betRate and the fields after it are read only once the whole list has been consumed.
            proto_util.readLoopUInt(msdata, betBoss);
            betRate = proto_util.readUByte(msdata);
            rewardState = proto_util.readUByte(msdata);
            rewardInfo = proto_util.readString(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PRandomBoss> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRandomBoss item = new PRandomBoss();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
