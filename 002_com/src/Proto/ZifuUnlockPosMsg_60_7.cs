/*
 * Decodes a two-byte code, then a list of PZifuPos entries read by PZifuPos.readLoop into posList,
 * which starts empty.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuUnlockPosMsg_60_7
    {
        public ushort code;
        public List<PZifuPos> posList = new List<PZifuPos>();

        public static int getCode()
        {
            return 15367;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PZifuPos.readLoop(msdata, posList);
        }
    }
}
