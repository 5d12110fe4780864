/*
 * Decodes group 20 (0x14) ranking messages: a paged rank list with the reader's own position, and
 * a flag with a countdown for a ranking activity. Each class reads its fields from a MemoryStream
 * in the order set by read.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class RankInfoMsg_20_1
    {
        public ushort code;
        public ushort type;
        public byte pageSum;
        public byte page;
        public List<PCustomDataType.PRank> info = new List<PCustomDataType.PRank>();
        public ushort pos;


        public RankInfoMsg_20_1()
        {
        }

        public static int getCode()
        {
            return 0x1401;
        }

        /// <summary>
        /// The order is code, type, the pageSum and page bytes, the PRank list, then pos. Because
        /// pos comes after the list, it is read correctly only if PRank.readLoop consumes exactly
        /// the list's bytes.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUShort(msdata);
            pageSum = proto_util.readUByte(msdata);
            page = proto_util.readUByte(msdata);
            PCustomDataType.PRank.readLoop(msdata, info);
            pos = proto_util.readUShort(msdata);
        }
    }

    public class RankOpenServerActivityMsg_20_2
    {
        public uint countdownTime;
        public byte isShow;


        public RankOpenServerActivityMsg_20_2()
        {
        }

        public static int getCode()
        {
            return 0x1402;
        }

        public void read(MemoryStream msdata)
        {
            // The uint countdown comes before the single isShow byte.
            countdownTime = proto_util.readUInt(msdata);
            isShow = proto_util.readUByte(msdata);
        }

    }
}
