/*
 * Decodes message 0x3102 (49 and 2) as a byte type, a uint mapId and a ushort code, read in that
 * order.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonMatchMsg_49_2
    {
        public byte type;
        public uint mapId;
        public ushort code;

        public TeamDungeonMatchMsg_49_2()
        {
        }

        public static int getCode()
        {
            return 0x3102;
        }

        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.mapId = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
