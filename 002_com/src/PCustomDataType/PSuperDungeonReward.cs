/*
 * Record type without fields. read takes nothing from the stream, so readLoop consumes just the
 * count and adds that many empty PSuperDungeonReward objects.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PSuperDungeonReward
    {
        public void read(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PSuperDungeonReward> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PSuperDungeonReward item = new PSuperDungeonReward();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
