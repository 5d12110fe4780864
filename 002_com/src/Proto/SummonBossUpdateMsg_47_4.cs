/*
 * Decodes message 0x2f04 (47 and 4) the same way as SummonBossInfoMsg_47_1: PRandomBoss.readLoop
 * fills bossList from the whole payload.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossUpdateMsg_47_4
    {
        public List<PCustomDataType.PRandomBoss> bossList = new List<PRandomBoss>();

        public SummonBossUpdateMsg_47_4()
        {
        }

        public static int getCode()
        {
            return 0x2f04;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PRandomBoss.readLoop(msdata, this.bossList);
        }
    }
}
