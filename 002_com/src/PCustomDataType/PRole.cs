/*
 * Record type with no fields. read consumes no bytes, so readLoop reads just the count and appends
 * that many empty PRole instances.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRole
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PRole> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRole item = new PRole();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
