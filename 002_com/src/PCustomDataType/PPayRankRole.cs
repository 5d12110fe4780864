/*
 * Reads the ranked roles of a pay ranking from a binary message. Each role has fixed fields
 * followed by two counted key-value lists, and readLoop collects a counted run of roles.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPayRankRole
    {
        public byte rank;
        public ulong id;
        public string name = string.Empty;
        public ushort serverId;
        public uint payDiam;
        public uint addMin;
        public List<PKeyValue> reward = new List<PKeyValue>();
        public List<PKeyValue> addReward = new List<PKeyValue>();

        /// <summary>
        /// rank is a single byte, so it ranges from 0 to 255. The reward list is read before
        /// addReward, and each is appended to the list the object starts with, so swapping the two
        /// calls would mix them up.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            rank = proto_util.readUByte(msdata);
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            serverId = proto_util.readUShort(msdata);
            payDiam = proto_util.readUInt(msdata);
            addMin = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, reward);
            PKeyValue.readLoop(msdata, addReward);
        }

        public static void readLoop(MemoryStream msdata, List<PPayRankRole> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPayRankRole item = new PPayRankRole();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
