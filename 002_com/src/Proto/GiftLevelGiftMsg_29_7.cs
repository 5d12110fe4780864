/*
 * Decodes only a list of bytes, filled into typeList by proto_util.readLoopUByte. getCode returns
 * 7431, which equals 29 × 256 + 7.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GiftLevelGiftMsg_29_7
    {
        public List<byte> typeList = new List<byte>();

        public static int getCode()
        {
            return 7431;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUByte(msdata, typeList);
        }
    }
}
