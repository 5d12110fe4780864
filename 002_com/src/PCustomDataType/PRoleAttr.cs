using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRoleAttr
    {
        public byte job;
        public uint weapon;
        public uint weaponStar;
        public uint fashion;
        public uint fashionStar;
        public uint wing;
        public byte wingAwakeLevel;

        public void read(MemoryStream msdata)
        {
            job = proto_util.readUByte(msdata);
            weapon = proto_util.readUInt(msdata);
            weaponStar = proto_util.readUInt(msdata);
            fashion = proto_util.readUInt(msdata);
            fashionStar = proto_util.readUInt(msdata);
            wing = proto_util.readUInt(msdata);
            wingAwakeLevel = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PRoleAttr> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRoleAttr item = new PRoleAttr();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
