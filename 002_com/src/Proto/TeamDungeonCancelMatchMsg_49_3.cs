/*
 * Decodes message 0x3103 (49 and 3), a single ushort code.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonCancelMatchMsg_49_3
    {
        public ushort code;

        public TeamDungeonCancelMatchMsg_49_3()
        {
        }

        public static int getCode()
        {
            return 0x3103;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
