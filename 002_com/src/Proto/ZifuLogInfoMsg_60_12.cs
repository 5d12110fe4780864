/*
 * Decodes a one-byte type, a two-byte page and pageSum, and then a PZifuLog list. After the type
 * byte, 00 02 00 05 gives page 2 and pageSum 5.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuLogInfoMsg_60_12
    {
        public byte type;
        public ushort page;
        public ushort pageSum;
        public List<PZifuLog> info = new List<PZifuLog>();

        public static int getCode()
        {
            return 15372;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PZifuLog.readLoop(msdata, info);
        }
    }
}
