using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PMailBasicInfo
    {
        public byte sort;

        public void read(MemoryStream msdata)
        {
            sort = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PMailBasicInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PMailBasicInfo item = new PMailBasicInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
