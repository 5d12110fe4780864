/*
 * Decodes a three-byte body: a big-endian 16-bit code in the first two bytes, then inviteLimit in
 * the third.
 */
using System.IO;

namespace Proto
{
    public class MarryIncInviteLimitMsg_61_14
    {
        public ushort code;
        public byte inviteLimit;

        public static int getCode()
        {
            return 15630;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            inviteLimit = proto_util.readUByte(msdata);
        }
    }
}
