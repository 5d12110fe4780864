/*
 * Decodes a byte, type, and then a PActivityNotice list. The byte comes first in the stream, so it
 * must be read first. The code 7464 is 29 × 256 + 40.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftActivityNoticeMsg_29_40
    {
        public byte type;
        public List<PActivityNotice> info = new List<PActivityNotice>();

        public static int getCode()
        {
            return 7464;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            PActivityNotice.readLoop(msdata, info);
        }
    }
}
