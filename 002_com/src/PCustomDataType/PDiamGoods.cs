/*
 * Reads diamond goods records from a binary message: a count comes first, then that many records,
 * each built and read in turn.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PDiamGoods
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Adds to p in the order the records arrive; existing entries stay, and a count of zero or
        /// less adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDiamGoods> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDiamGoods item = new PDiamGoods();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
