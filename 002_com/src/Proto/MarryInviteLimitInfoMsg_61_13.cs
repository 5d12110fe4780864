/*
 * Decodes a two-byte body into inviteNum and then inviteLimit, one unsigned byte each, so 03 0A
 * gives 3 and 10.
 */
using System.IO;

namespace Proto
{
    public class MarryInviteLimitInfoMsg_61_13
    {
        public byte inviteNum;
        public byte inviteLimit;

        public static int getCode()
        {
            return 15629;
        }

        public void read(MemoryStream msdata)
        {
            inviteNum = proto_util.readUByte(msdata);
            inviteLimit = proto_util.readUByte(msdata);
        }
    }
}
