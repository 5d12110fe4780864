/*
 * Decodes message 0x3110, whose low byte 0x10 is 16 as in the name, into a single uint num.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonPraiseInfoMsg_49_16
    {
        public uint num;

        public TeamDungeonPraiseInfoMsg_49_16()
        {
        }

        public static int getCode()
        {
            return 0x3110;
        }

        public void read(MemoryStream msdata)
        {
            this.num = proto_util.readUInt(msdata);
        }
    }
}
