/*
 * Decodes a ushort code followed by a list of strings, fbUidList, filled by
 * proto_util.readLoopString. getCode gives 7468, which is 29 × 256 + 44.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GiftFbInviteFriendMsg_29_44
    {
        public ushort code;
        public List<string> fbUidList = new List<string>();

        public static int getCode()
        {
            return 7468;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            proto_util.readLoopString(msdata, fbUidList);
        }
    }
}
