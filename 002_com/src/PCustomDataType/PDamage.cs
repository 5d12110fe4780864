/*
 * Reads damage records from a binary message by reading a count and then building, reading and
 * collecting that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PDamage
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Appends to the caller's list in stream order; p is not cleared, and a count of zero or
        /// less adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDamage> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDamage item = new PDamage();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
