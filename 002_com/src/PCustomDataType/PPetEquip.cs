/*
 * Reads pet equipment records from a binary message by reading a count and then building and
 * reading that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPetEquip
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Appends to the caller's list; a count of zero or less adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PPetEquip> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPetEquip item = new PPetEquip();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
