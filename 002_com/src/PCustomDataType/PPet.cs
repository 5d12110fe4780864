/*
 * Reads pet records from a binary message: readLoop reads a count and then builds and reads that
 * many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPet
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Appends to p in stream order; p is not cleared first.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PPet> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPet item = new PPet();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
