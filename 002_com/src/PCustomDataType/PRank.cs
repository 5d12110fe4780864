/*
 * Reads ranking records built only from nested parts (roles, a guild name, a list of numbers,
 * goods and trump records) from a binary message.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRank
    {
        public List<PRankRole> role = new List<PRankRole>();
        public string guildName = string.Empty;
        public List<uint> data = new List<uint>();
        public List<PGoods> goodsList = new List<PGoods>();
        public List<PTrump> trump = new List<PTrump>();

        /// <summary>
        /// Reads the five parts in this order; each list is appended to the one the object starts
        /// with, and moving a call would read each part's bytes as another type.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            PRankRole.readLoop(msdata, role);
            guildName = proto_util.readString(msdata);
            proto_util.readLoopUInt(msdata, data);
            PGoods.readLoop(msdata, goodsList);
            PTrump.readLoop(msdata, trump);
        }

        public static void readLoop(MemoryStream msdata, List<PRank> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRank item = new PRank();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
