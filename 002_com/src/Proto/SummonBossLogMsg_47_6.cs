/*
 * Decodes message 0x2f06 (47 and 6): a byte type, then PSummonLog.readLoop fills list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossLogMsg_47_6
    {
        public byte type;
        public List<PCustomDataType.PSummonLog> list = new List<PSummonLog>();

        public SummonBossLogMsg_47_6()
        {
        }

        public static int getCode()
        {
            // SummonBossMoreInfoMsg_47_6 returns this value too, with a different field layout.
            return 0x2f06;
        }

        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            PCustomDataType.PSummonLog.readLoop(msdata, this.list);
        }
    }
}
