/*
 * Decodes message 0x3107 (49 and 7); the entire payload goes to PMemberDamage.readLoop, which
 * fills list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TeamDungeonMemberDamageMsg_49_7
    {
        public List<PCustomDataType.PMemberDamage> list = new List<PMemberDamage>();

        public TeamDungeonMemberDamageMsg_49_7()
        {
        }

        public static int getCode()
        {
            return 0x3107;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMemberDamage.readLoop(msdata, this.list);
        }
    }
}
