/*
 * Decodes message 0x310f (49 and 15): a ushort code, then the ulong roleId.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonPraiseMemberMsg_49_15
    {
        public ushort code;
        public ulong roleId;

        public TeamDungeonPraiseMemberMsg_49_15()
        {
        }

        public static int getCode()
        {
            return 0x310f;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
        }
    }
}
