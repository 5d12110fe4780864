/*
 * Decodes a two-byte code and a four-byte refreshCost, then hands the stream, now six bytes in, to
 * PZifuPos.readLoop together with the empty posList.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuRefreshPosMsg_60_6
    {
        public ushort code;
        public uint refreshCost;
        public List<PZifuPos> posList = new List<PZifuPos>();

        public static int getCode()
        {
            return 15366;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            refreshCost = proto_util.readUInt(msdata);
            PZifuPos.readLoop(msdata, posList);
        }
    }
}
