/*
 * Decodes message 0x310b (49 and 11): two uints, mapId and unixtime, then PFirstKiller.readLoop
 * fills killerList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TeamDungeonFirstKillerMsg_49_11
    {
        public uint mapId;
        public uint unixtime;
        public List<PCustomDataType.PFirstKiller> killerList = new List<PFirstKiller>();

        public TeamDungeonFirstKillerMsg_49_11()
        {
        }

        public static int getCode()
        {
            return 0x310b;
        }

        public void read(MemoryStream msdata)
        {
            this.mapId = proto_util.readUInt(msdata);
            this.unixtime = proto_util.readUInt(msdata);
            // Must follow the two uints, since each read starts where the last one stopped.
            PCustomDataType.PFirstKiller.readLoop(msdata, this.killerList);
        }
    }
}
