/*
 * Decodes message 0x2f01 (47 and 1); its entire payload is handed to PRandomBoss.readLoop, which
 * fills bossList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossInfoMsg_47_1
    {
        public List<PCustomDataType.PRandomBoss> bossList = new List<PRandomBoss>();

        public SummonBossInfoMsg_47_1()
        {
        }

        public static int getCode()
        {
            return 0x2f01;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PRandomBoss.readLoop(msdata, this.bossList);
        }
    }
}
