/*
 * Decodes message 0x3202 (50 and 2) as five values: ushort code, byte id, ushort lvl, uint exp and
 * uint fightPoint.
 */
namespace Proto
{
    using System.IO;

    public class TiangongLvlUpMsg_50_2
    {
        public ushort code;
        public byte id;
        public ushort lvl;
        public uint exp;
        public uint fightPoint;

        public TiangongLvlUpMsg_50_2()
        {
        }

        public static int getCode()
        {
            return 0x3202;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUByte(msdata);
            // lvl is a ushort, so it reaches 65535, while id stays a byte.
            this.lvl = proto_util.readUShort(msdata);
            this.exp = proto_util.readUInt(msdata);
            this.fightPoint = proto_util.readUInt(msdata);
        }
    }
}
