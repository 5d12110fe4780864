/*
 * Decodes message 0x3301 (51 and 1): a byte level, then two uint lists filled by readLoopUInt,
 * growAdd before growList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class WingInfoMsg_51_1
    {
        public byte level;
        public List<uint> growAdd = new List<uint>();
        public List<uint> growList = new List<uint>();

        public WingInfoMsg_51_1()
        {
        }

        public static int getCode()
        {
            return 0x3301;
        }

        public void read(MemoryStream msdata)
        {
            this.level = proto_util.readUByte(msdata);
            // Both lists use the same helper, so only their order tells them apart on the wire.
            proto_util.readLoopUInt(msdata, this.growAdd);
            proto_util.readLoopUInt(msdata, this.growList);
        }
    }
}
