using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PMapRole
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PMapRole> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PMapRole item = new PMapRole();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
