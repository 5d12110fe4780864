/*
 * Decodes message 0x310e (49 and 14); PMemberGrade.readLoop takes the payload and fills list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TeamDungeonGradeInfoMsg_49_14
    {
        public List<PCustomDataType.PMemberGrade> list = new List<PMemberGrade>();

        public TeamDungeonGradeInfoMsg_49_14()
        {
        }

        public static int getCode()
        {
            return 0x310e;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMemberGrade.readLoop(msdata, this.list);
        }
    }
}
