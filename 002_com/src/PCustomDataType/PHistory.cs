/*
 * Reads history records from a binary message by reading a count and then building and reading
 * that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PHistory
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// New items go after any already in p; a count of zero or below leaves p unchanged.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PHistory> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PHistory item = new PHistory();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
