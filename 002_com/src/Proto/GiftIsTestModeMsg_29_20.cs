/*
 * Decodes one bool, status, with readBool. getCode gives 7444, which is 29 × 256 + 20.
 */
using System.IO;

namespace Proto
{
    public class GiftIsTestModeMsg_29_20
    {
        public bool status;

        public static int getCode()
        {
            return 7444;
        }

        public void read(MemoryStream msdata)
        {
            status = proto_util.readBool(msdata);
        }
    }
}
