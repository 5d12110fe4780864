/*
 * Reads a list of daily reward records from a binary message: readLoop reads a count, then builds
 * and reads that many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PDailyRewardInfo
    {
        public void read(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Items are appended to p without clearing it, and a count of zero or below adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDailyRewardInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDailyRewardInfo item = new PDailyRewardInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
