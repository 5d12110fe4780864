/*
 * Decodes message 0x3111 (49 and 17): a ulong roleId, then a string name via readString.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonRecvPraiseMsg_49_17
    {
        public ulong roleId;
        /// <summary>
        /// Starts as string.Empty, not null.
        /// </summary>
        public string name = string.Empty;

        public TeamDungeonRecvPraiseMsg_49_17()
        {
        }

        public static int getCode()
        {
            return 0x3111;
        }

        public void read(MemoryStream msdata)
        {
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
        }
    }
}
