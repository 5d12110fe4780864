/*
 * Decodes message 0x3109 (49 and 9), whose payload is one ushort code.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonApplyInviteMsg_49_9
    {
        public ushort code;

        public TeamDungeonApplyInviteMsg_49_9()
        {
        }

        public static int getCode()
        {
            return 0x3109;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
