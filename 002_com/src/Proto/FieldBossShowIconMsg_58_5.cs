/*
 * Decodes a message holding a single bool, show, read with readBool. Its code, 14853, is 58 × 256
 * + 5.
 */
using System.IO;

namespace Proto
{
    public class FieldBossShowIconMsg_58_5
    {
        public bool show;

        public static int getCode()
        {
            return 14853;
        }

        public void read(MemoryStream msdata)
        {
            show = proto_util.readBool(msdata);
        }
    }
}
