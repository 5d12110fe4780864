/*
 * Decodes two ushort values, code and then id, in that order. getCode returns 7470, which is 29 ×
 * 256 + 46.
 */
using System.IO;

namespace Proto
{
    public class GiftGetFbInviteRewardMsg_29_46
    {
        public ushort code;
        public ushort id;

        public static int getCode()
        {
            return 7470;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUShort(msdata);
        }
    }
}
