/*
 * Decodes message 0x310c (49 and 12) as two lists of ulong ids read back to back with
 * readLoopULong: relationList first, then guildMemberList.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;

    public class TeamDungeonCanInvitePeopleMsg_49_12
    {
        public List<ulong> relationList = new List<ulong>();
        public List<ulong> guildMemberList = new List<ulong>();

        public TeamDungeonCanInvitePeopleMsg_49_12()
        {
        }

        public static int getCode()
        {
            return 0x310c;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopULong(msdata, this.relationList);
            proto_util.readLoopULong(msdata, this.guildMemberList);
        }
    }
}
