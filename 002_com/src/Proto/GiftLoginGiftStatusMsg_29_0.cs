/*
 * Decodes a bool isOpen, a byte day and then a byte list, status, read by
 * proto_util.readLoopUByte. getCode returns 7424, which is exactly 29 × 256 with no offset.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GiftLoginGiftStatusMsg_29_0
    {
        public bool isOpen;
        public byte day;
        public List<byte> status = new List<byte>();

        public static int getCode()
        {
            return 7424;
        }

        public void read(MemoryStream msdata)
        {
            isOpen = proto_util.readBool(msdata);
            day = proto_util.readUByte(msdata);
            proto_util.readLoopUByte(msdata, status);
        }
    }
}
