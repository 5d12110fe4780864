/*
 * Decodes message 0x3106 (49 and 6), a single byte reason.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonQuitTeamMsg_49_6
    {
        public byte reason;

        public TeamDungeonQuitTeamMsg_49_6()
        {
        }

        public static int getCode()
        {
            return 0x3106;
        }

        public void read(MemoryStream msdata)
        {
            this.reason = proto_util.readUByte(msdata);
        }
    }
}
