/*
 * Decodes message 0x310a (49 and 10): a ulong rid first, then a ushort code.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonKickOtherMsg_49_10
    {
        public ulong rid;
        public ushort code;

        public TeamDungeonKickOtherMsg_49_10()
        {
        }

        public static int getCode()
        {
            return 0x310a;
        }

        public void read(MemoryStream msdata)
        {
            this.rid = proto_util.readULong(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
