/*
 * Decodes message 0x2f09 (47 and 9); PSummonNextTime.readLoop consumes the payload and fills list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossNextTimeMsg_47_9
    {
        public List<PCustomDataType.PSummonNextTime> list = new List<PSummonNextTime>();

        public SummonBossNextTimeMsg_47_9()
        {
        }

        public static int getCode()
        {
            return 0x2f09;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PSummonNextTime.readLoop(msdata, this.list);
        }
    }
}
