/*
 * Decodes message 0x502 (5 and 2): one byte repos, then a run of uint values gathered by
 * proto_util.readLoopUInt into the id list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GoodsDeleteMsg_5_2
    {
        public byte repos;
        public List<uint> id = new List<uint>();

        public GoodsDeleteMsg_5_2()
        {
        }

        public static int getCode()
        {
            return 0x502;
        }

        public void read(MemoryStream msdata)
        {
            this.repos = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, this.id);
        }
    }
}
