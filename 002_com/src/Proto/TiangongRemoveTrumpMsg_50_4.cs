/*
 * Decodes message 0x3204 (50 and 4): ushort code, byte id and uint fightPoint, which is the inlay
 * message's layout without trumpId.
 */
namespace Proto
{
    using System.IO;

    public class TiangongRemoveTrumpMsg_50_4
    {
        public ushort code;
        public byte id;
        public uint fightPoint;

        public TiangongRemoveTrumpMsg_50_4()
        {
        }

        public static int getCode()
        {
            return 0x3204;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUByte(msdata);
            this.fightPoint = proto_util.readUInt(msdata);
        }
    }
}
