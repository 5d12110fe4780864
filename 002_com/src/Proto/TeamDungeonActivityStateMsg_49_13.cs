/*
 * Decodes message 0x310d (49 and 13), a single byte state.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonActivityStateMsg_49_13
    {
        public byte state;

        public TeamDungeonActivityStateMsg_49_13()
        {
        }

        public static int getCode()
        {
            return 0x310d;
        }

        public void read(MemoryStream msdata)
        {
            this.state = proto_util.readUByte(msdata);
        }
    }
}
