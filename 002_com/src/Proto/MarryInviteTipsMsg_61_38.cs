/*
 * Decodes two length-prefixed UTF-8 strings, aName then bName. Both hold empty strings until read
 * replaces them.
 */
using System.IO;

namespace Proto
{
    public class MarryInviteTipsMsg_61_38
    {
        public string aName = string.Empty;
        public string bName = string.Empty;

        public static int getCode()
        {
            return 15654;
        }

        public void read(MemoryStream msdata)
        {
            aName = proto_util.readString(msdata);
            bName = proto_util.readString(msdata);
        }
    }
}
