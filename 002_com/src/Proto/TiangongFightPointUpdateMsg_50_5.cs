/*
 * Decodes message 0x3205 (50 and 5): a byte id, then a uint fightPoint.
 */
namespace Proto
{
    using System.IO;

    public class TiangongFightPointUpdateMsg_50_5
    {
        public byte id;
        public uint fightPoint;

        public TiangongFightPointUpdateMsg_50_5()
        {
        }

        public static int getCode()
        {
            return 0x3205;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUByte(msdata);
            this.fightPoint = proto_util.readUInt(msdata);
        }
    }
}
