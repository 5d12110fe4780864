/*
 * Decodes message 0x3201 (50 and 1); PTiangong.readLoop consumes the payload and fills info.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TiangongInfoMsg_50_1
    {
        public List<PCustomDataType.PTiangong> info = new List<PTiangong>();

        public TiangongInfoMsg_50_1()
        {
        }

        public static int getCode()
        {
            return 0x3201;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PTiangong.readLoop(msdata, this.info);
        }
    }
}
