/*
 * Decodes message 0x3101 (49 and 1): two bytes, sumUseTimes and maxTimes, then
 * PTeamDungeon.readLoop fills dungeonList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TeamDungeonInfoMsg_49_1
    {
        /// <summary>
        /// Both counts are bytes, so each ranges from 0 to 255 as received.
        /// </summary>
        public byte sumUseTimes;
        public byte maxTimes;
        public List<PCustomDataType.PTeamDungeon> dungeonList = new List<PTeamDungeon>();

        public TeamDungeonInfoMsg_49_1()
        {
        }

        public static int getCode()
        {
            return 0x3101;
        }

        public void read(MemoryStream msdata)
        {
            this.sumUseTimes = proto_util.readUByte(msdata);
            this.maxTimes = proto_util.readUByte(msdata);
            PCustomDataType.PTeamDungeon.readLoop(msdata, this.dungeonList);
        }
    }
}
