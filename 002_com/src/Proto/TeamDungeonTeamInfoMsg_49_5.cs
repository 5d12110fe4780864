/*
 * Decodes message 0x3105 (49 and 5): uint teamId, uint mapId, then PTeamMember.readLoop fills
 * list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TeamDungeonTeamInfoMsg_49_5
    {
        /// <summary>
        /// teamId precedes mapId here, the reverse of the invite message, which reads mapId first.
        /// </summary>
        public uint teamId;
        public uint mapId;
        public List<PCustomDataType.PTeamMember> list = new List<PTeamMember>();

        public TeamDungeonTeamInfoMsg_49_5()
        {
        }

        public static int getCode()
        {
            return 0x3105;
        }

        public void read(MemoryStream msdata)
        {
            this.teamId = proto_util.readUInt(msdata);
            this.mapId = proto_util.readUInt(msdata);
            PCustomDataType.PTeamMember.readLoop(msdata, this.list);
        }
    }
}
