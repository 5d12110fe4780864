/*
 * Decodes message 0x3002 (48 and 2) with the same shape as the info message: PGrowTask.readLoop
 * fills updateList from the stream.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GrowTaskUpdateMsg_48_2
    {
        public List<PCustomDataType.PGrowTask> updateList = new List<PGrowTask>();

        public GrowTaskUpdateMsg_48_2()
        {
        }

        public static int getCode()
        {
            return 0x3002;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PGrowTask.readLoop(msdata, this.updateList);
        }
    }
}
