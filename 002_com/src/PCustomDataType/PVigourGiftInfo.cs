/*
 * Record type with no fields. Because read consumes no bytes, readLoop reads only the count and
 * appends that many empty PVigourGiftInfo instances.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PVigourGiftInfo
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PVigourGiftInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PVigourGiftInfo item = new PVigourGiftInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
