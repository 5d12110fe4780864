/*
 * Record type without fields whose read reads nothing. readLoop consumes only the count and
 * appends that many empty PWandInfo objects.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PWandInfo
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PWandInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PWandInfo item = new PWandInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
