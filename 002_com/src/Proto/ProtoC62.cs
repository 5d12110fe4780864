/*
 * Decodes three messages numbered 15873 to 15875, each 62*256 plus the class suffix. The start and
 * end replies both read a ushort code then a uint id, and the end reply then reads repeated
 * PKeyValue goods entries; the quit message's read consumes nothing, so only its code matters.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class CollectEndMsg_62_2
    {
        public ushort code;
        public uint id;
        public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();

        public CollectEndMsg_62_2()
        {
        }

        public static int getCode()
        {
            return 15874;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);

            // Goods entries come after id in the stream, so this call stays at the end.
            PCustomDataType.PKeyValue.readLoop(msdata, goods);
        }
    }


    public class CollectQuitMsg_62_3
    {
        public CollectQuitMsg_62_3()
        {
        }

        public static int getCode()
        {
            return 15875;
        }

        public void read(MemoryStream msdata)
        {
        }
    }


    public class CollectStartMsg_62_1
    {
        public ushort code;
        public uint id;

        public CollectStartMsg_62_1()
        {
        }

        public static int getCode()
        {
            return 15873;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
