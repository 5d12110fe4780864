/*
 * Reads hero history records from a binary message: readLoop reads a count and then builds and
 * reads that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PHeroesHistory
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Appends to p in stream order without clearing it; a count of zero or less adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PHeroesHistory> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PHeroesHistory item = new PHeroesHistory();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
