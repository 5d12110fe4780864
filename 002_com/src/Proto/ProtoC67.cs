/*
 * Decodes messages numbered 17153 to 17156 (67*256 plus 1 to 4). Three replies begin with a ushort
 * code: one then reads a uint goods value and PDiggerTreasure entries, one reads PKeyValue reward
 * entries, and one stops after the code; DiggerInfoMsg_67_1 reads only PDiggerPos entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class DiggerDoMsg_67_2
    {
        public ushort code;
        public uint goods;
        public List<PCustomDataType.PDiggerTreasure> list = new List<PCustomDataType.PDiggerTreasure>();

        public DiggerDoMsg_67_2()
        {
        }

        public static int getCode()
        {
            return 17154;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // goods is a uint read between code and the treasure entries, so the list call must
            // stay after it.
            goods = proto_util.readUInt(msdata);

            PCustomDataType.PDiggerTreasure.readLoop(msdata, list);
        }
    }


    public class DiggerGetRewardMsg_67_4
    {
        public ushort code;

        public DiggerGetRewardMsg_67_4()
        {
        }

        public static int getCode()
        {
            return 17156;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }


    public class DiggerInfoMsg_67_1
    {
        public List<PCustomDataType.PDiggerPos> list = new List<PCustomDataType.PDiggerPos>();

        public DiggerInfoMsg_67_1()
        {
        }

        public static int getCode()
        {
            return 17153;
        }

        public void read(MemoryStream msdata)
        {
            // No scalar field precedes the position entries; the payload is the list alone.
            PCustomDataType.PDiggerPos.readLoop(msdata, list);
        }
    }


    public class DiggerShakeTreeMsg_67_3
    {
        public ushort code;
        public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

        public DiggerShakeTreeMsg_67_3()
        {
        }

        public static int getCode()
        {
            return 17155;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);

            PCustomDataType.PKeyValue.readLoop(msdata, reward);
        }
    }
}
