/*
 * Decodes a role entry of roleId, name, guildName, job and lvl, followed by two nested lists,
 * reward and trumpList, each filled by its element type's readLoop. Its own readLoop decodes a
 * counted list of entries, and PZifuLog embeds one entry.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PZifuAttack
    {
        public ulong roleId;
        public string name = string.Empty;
        public string guildName = string.Empty;
        public byte job;
        public byte lvl;
        public List<PKeyValue> reward = new List<PKeyValue>();
        public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            guildName = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUByte(msdata);
            // reward and trumpList are filled in place rather than replaced, so the lists created
            // with the instance hold the data.
            PKeyValue.readLoop(msdata, reward);
            // trumpList follows reward in the stream, so the two list reads must keep this order.
            PTrumpSetInfo.readLoop(msdata, trumpList);
        }

        public static void readLoop(MemoryStream msdata, List<PZifuAttack> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PZifuAttack item = new PZifuAttack();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
