/*
 * Decodes a string, content, followed by a goodsList of PKeyValue pairs. content starts empty and
 * is replaced by the value read. getCode returns 7463, which is 29 × 256 + 39.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftQqInviteFriendMsg_29_39
    {
        public string content = string.Empty;
        public List<PKeyValue> goodsList = new List<PKeyValue>();

        public static int getCode()
        {
            return 7463;
        }

        public void read(MemoryStream msdata)
        {
            content = proto_util.readString(msdata);
            PKeyValue.readLoop(msdata, goodsList);
        }
    }
}
