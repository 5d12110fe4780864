/*
 * Decodes attackNum and attackMax as one byte each, then passes the stream and the empty list to
 * PZifuAttack.readLoop for the bytes that remain.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuAttackListMsg_60_8
    {
        public byte attackNum;
        public byte attackMax;
        public List<PZifuAttack> list = new List<PZifuAttack>();

        public static int getCode()
        {
            return 15368;
        }

        public void read(MemoryStream msdata)
        {
            attackNum = proto_util.readUByte(msdata);
            attackMax = proto_util.readUByte(msdata);
            PZifuAttack.readLoop(msdata, list);
        }
    }
}
