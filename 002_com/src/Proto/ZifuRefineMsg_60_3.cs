/*
 * Decodes a fixed twelve-byte body: a two-byte code, one byte each for state and refineNum, then
 * refreshCost and remainTime as four-byte unsigned values.
 */
using System.IO;

namespace Proto
{
    public class ZifuRefineMsg_60_3
    {
        public ushort code;
        public byte state;
        public byte refineNum;
        public uint refreshCost;
        public uint remainTime;

        public static int getCode()
        {
            return 15363;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            state = proto_util.readUByte(msdata);
            refineNum = proto_util.readUByte(msdata);
            refreshCost = proto_util.readUInt(msdata);
            remainTime = proto_util.readUInt(msdata);
        }
    }
}
