/*
 * Reads records of this type from a binary message: readLoop reads a count and then builds and
 * reads that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PNationGwy
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Appends to p without clearing it; a count of zero or less adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PNationGwy> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PNationGwy item = new PNationGwy();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
