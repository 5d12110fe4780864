/*
 * Decodes message 0x2f06 (47 and 6) as six scalars followed by two lists of plain numbers. The
 * scalars come as three ushorts (id, countdown, bossHpRate), then three uints (map, comfortReward,
 * reward), and the order must match the wire exactly.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;

    public class SummonBossMoreInfoMsg_47_6
    {
        public ushort id;
        public ushort countdown;
        public ushort bossHpRate;
        public uint map;
        public uint comfortReward;
        public uint reward;
        public List<uint> bossList = new List<uint>();
        public List<ushort> betPrice = new List<ushort>();

        public SummonBossMoreInfoMsg_47_6()
        {
        }

        public static int getCode()
        {
            return 0x2f06;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUShort(msdata);
            this.countdown = proto_util.readUShort(msdata);
            this.bossHpRate = proto_util.readUShort(msdata);
            this.map = proto_util.readUInt(msdata);
            this.comfortReward = proto_util.readUInt(msdata);
            this.reward = proto_util.readUInt(msdata);
            // Each list uses the loop helper of its element type: readLoopUInt for bossList, then
            // readLoopUShort for betPrice.
            proto_util.readLoopUInt(msdata, this.bossList);
            proto_util.readLoopUShort(msdata, this.betPrice);
        }
    }
}
