/*
 * Reads dungeon reward records, each holding a nested counted list of key-value goods, from a
 * binary message.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PDungeonReward
    {
        public List<PKeyValue> goods = new List<PKeyValue>();

        /// <summary>
        /// The goods come as their own counted loop and are appended to the list this object starts
        /// with, so read on a fresh object yields exactly the sent goods.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, goods);
        }

        public static void readLoop(MemoryStream msdata, List<PDungeonReward> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDungeonReward item = new PDungeonReward();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
