/*
 * Decodes message 0x3203 (50 and 3): ushort code, byte id, uint trumpId and uint fightPoint, in
 * that order.
 */
namespace Proto
{
    using System.IO;

    public class TiangongInlayTrumpMsg_50_3
    {
        public ushort code;
        public byte id;
        public uint trumpId;
        public uint fightPoint;

        public TiangongInlayTrumpMsg_50_3()
        {
        }

        public static int getCode()
        {
            return 0x3203;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            // id is a byte here, as in the other Tiangong messages.
            this.id = proto_util.readUByte(msdata);
            this.trumpId = proto_util.readUInt(msdata);
            this.fightPoint = proto_util.readUInt(msdata);
        }
    }
}
