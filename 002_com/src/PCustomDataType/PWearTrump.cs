/*
 * Record type with no fields. read consumes no bytes, so readLoop reads the count alone and
 * appends that many empty PWearTrump instances.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PWearTrump
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PWearTrump> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PWearTrump item = new PWearTrump();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
