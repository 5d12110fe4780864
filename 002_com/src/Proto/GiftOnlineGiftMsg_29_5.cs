/*
 * Decodes a byte type, a uint remainTime and then a byte list read by proto_util.readLoopUByte,
 * strictly in that order. getCode gives 7429, which is 29 × 256 + 5.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GiftOnlineGiftMsg_29_5
    {
        public byte type;
        public uint remainTime;
        public List<byte> list = new List<byte>();

        public static int getCode()
        {
            return 7429;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            remainTime = proto_util.readUInt(msdata);
            proto_util.readLoopUByte(msdata, list);
        }
    }
}
