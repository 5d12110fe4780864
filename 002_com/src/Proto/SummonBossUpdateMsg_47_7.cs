/*
 * Decodes message 0x2f07 (47 and 7); PSummonBoss.readLoop, not PRandomBoss, fills bossList, so its
 * entries differ in type from the _47_4 update.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossUpdateMsg_47_7
    {
        public List<PCustomDataType.PSummonBoss> bossList = new List<PSummonBoss>();

        public SummonBossUpdateMsg_47_7()
        {
        }

        public static int getCode()
        {
            return 0x2f07;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PSummonBoss.readLoop(msdata, this.bossList);
        }
    }
}
