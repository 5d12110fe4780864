/*
 * Reads map monster records from a binary message: readLoop reads a count and builds and reads
 * that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PMapMon
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Appends in stream order to the caller's list, which is not cleared first.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMapMon> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PMapMon item = new PMapMon();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
