using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PHeroes
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PHeroes> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PHeroes item = new PHeroes();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
