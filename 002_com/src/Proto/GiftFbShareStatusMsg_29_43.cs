/*
 * Decodes one bool, status, through readBool. getCode returns 7467, which equals 29 × 256 + 43.
 */
using System.IO;

namespace Proto
{
    public class GiftFbShareStatusMsg_29_43
    {
        public bool status;

        public static int getCode()
        {
            return 7467;
        }

        public void read(MemoryStream msdata)
        {
            status = proto_util.readBool(msdata);
        }
    }
}
