/*
 * Reads login records, each holding only an id, from a binary message, either singly with read or
 * as a counted list with readLoop.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PLoginInfo
    {
        /// <summary>
        /// The only field, filled by read from one unsigned long value.
        /// </summary>
        public ulong id;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PLoginInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLoginInfo item = new PLoginInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
