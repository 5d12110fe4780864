/*
 * Decodes three messages numbered 16129 to 16131 (63*256 plus the class suffix). The two replies
 * each read a ushort code followed by a single byte id, and the info message reads one byte
 * equippedId followed by a list of byte ids through proto_util.readLoopUByte.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GuardActiveMsg_63_2
    {
        public ushort code;
        public byte guardId;

        public GuardActiveMsg_63_2()
        {
        }

        public static int getCode()
        {
            return 16130;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guardId = proto_util.readUByte(msdata);
        }
    }


    public class GuardEquipMsg_63_3
    {
        public ushort code;
        public byte guardId;

        public GuardEquipMsg_63_3()
        {
        }

        public static int getCode()
        {
            return 16131;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guardId = proto_util.readUByte(msdata);
        }
    }


    public class GuardInfoMsg_63_1
    {
        public byte equippedId;
        public List<byte> activeList = new List<byte>();

        public GuardInfoMsg_63_1()
        {
        }

        public static int getCode()
        {
            return 16129;
        }

        public void read(MemoryStream msdata)
        {
            equippedId = proto_util.readUByte(msdata);

            // The byte list follows equippedId in the stream, so each entry in activeList fits 0
            // to 255, like equippedId itself.
            proto_util.readLoopUByte(msdata, activeList);
        }
    }
}
