/*
 * Decodes a long fixed header followed by a list of PZifuPos entries. The header is
 * 2+2+4+1+1+1+1+1+4+4+4 = 25 bytes, read strictly in declaration order, so PZifuPos.readLoop
 * starts at byte 25.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuInfoMsg_60_1
    {
        public ushort code;
        public ushort lvl;
        public uint exp;
        public byte state;
        public byte attackNum;
        public byte attackMax;
        public byte refineNum;
        public byte refineMax;
        public uint refreshCost;
        public uint expReward;
        public uint goldReward;
        public List<PZifuPos> posList = new List<PZifuPos>();

        public static int getCode()
        {
            return 15361;
        }

        /// <summary>
        /// Each read advances the stream. A body shorter than the header throws
        /// EndOfStreamException partway through, leaving earlier fields overwritten and posList
        /// unchanged.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            lvl = proto_util.readUShort(msdata);
            exp = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
            attackNum = proto_util.readUByte(msdata);
            attackMax = proto_util.readUByte(msdata);
            refineNum = proto_util.readUByte(msdata);
            refineMax = proto_util.readUByte(msdata);
            refreshCost = proto_util.readUInt(msdata);
            expReward = proto_util.readUInt(msdata);
            goldReward = proto_util.readUInt(msdata);
            PZifuPos.readLoop(msdata, posList);
        }
    }
}
