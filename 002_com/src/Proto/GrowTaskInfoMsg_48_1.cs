/*
 * Decodes message 0x3001 (48 and 1); the whole payload goes to PGrowTask.readLoop, which fills
 * taskList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GrowTaskInfoMsg_48_1
    {
        public List<PCustomDataType.PGrowTask> taskList = new List<PGrowTask>();

        public GrowTaskInfoMsg_48_1()
        {
        }

        public static int getCode()
        {
            return 0x3001;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PGrowTask.readLoop(msdata, this.taskList);
        }
    }
}
