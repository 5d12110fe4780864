/*
 * Decodes message 0x3306 (51 and 6): uint id, bool isUp, uint awakeBless, then ushort code, which
 * comes last here.
 */
namespace Proto
{
    using System.IO;

    public class WingAwakeMsg_51_6
    {
        public uint id;
        public bool isUp;
        public uint awakeBless;
        public ushort code;

        public WingAwakeMsg_51_6()
        {
        }

        public static int getCode()
        {
            return 0x3306;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.isUp = proto_util.readBool(msdata);
            this.awakeBless = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
