/*
 * Decodes a two-byte code, then a list of PZifuAttack entries, passing the stream and the empty
 * list to PZifuAttack.readLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuRefreshAttackListMsg_60_9
    {
        public ushort code;
        public List<PZifuAttack> list = new List<PZifuAttack>();

        public static int getCode()
        {
            return 15369;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PZifuAttack.readLoop(msdata, list);
        }
    }
}
