/*
 * Record type with no fields whose read consumes no bytes. readLoop therefore reads only the count
 * and appends that many empty PSuperDungeonInfo instances to the list.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PSuperDungeonInfo
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PSuperDungeonInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PSuperDungeonInfo item = new PSuperDungeonInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
