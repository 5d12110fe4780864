/*
 * Decodes group 15 (0x0F) mall messages, with codes 0x0F01 to 0x0F05. Each class reads one message
 * from a MemoryStream in a fixed field order, and getCode returns the code whose low byte matches
 * the class name's last number. Purchase replies carry a 16-bit result code. Info messages carry a
 * page byte and lists of goods records, and PLimitGoods is shared by the limit and sub-goods
 * messages.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class MallBuyGoodsMsg_15_1
    {
        public ushort code;
        public byte page;
        public uint id;
        public uint num;


        public MallBuyGoodsMsg_15_1()
        {
        }

        public static int getCode()
        {
            return 0x0F01;
        }

        /// <summary>
        /// The order is code, the one-byte page, then two uint values, id and num; a wider id or
        /// num read would shift nothing before it but would corrupt everything after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            page = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
        }

    }

    public class MallBuyLimitGoodsMsg_15_3
    {
        public ushort code;


        public MallBuyLimitGoodsMsg_15_3()
        {
        }

        public static int getCode()
        {
            return 0x0F03;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }

    public class MallDiamInfoMsg_15_5
    {
        public List<PCustomDataType.PDiamGoods> goods = new List<PCustomDataType.PDiamGoods>();


        public MallDiamInfoMsg_15_5()
        {
        }

        public static int getCode()
        {
            return 0x0F05;
        }

        public void read(MemoryStream msdata)
        {
            // The body is only the PDiamGoods list.
            PCustomDataType.PDiamGoods.readLoop(msdata, goods);
        }

    }

    public class MallGiveGoodsMsg_15_4
    {
        public ushort code;


        public MallGiveGoodsMsg_15_4()
        {
        }

        public static int getCode()
        {
            return 0x0F04;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }

    public class MallLimitInfoMsg_15_2
    {
        public byte page;
        public List<PCustomDataType.PSubTypeInfo> list = new List<PCustomDataType.PSubTypeInfo>();
        public List<PCustomDataType.PLimitGoods> limit = new List<PCustomDataType.PLimitGoods>();


        public MallLimitInfoMsg_15_2()
        {
        }

        public static int getCode()
        {
            return 0x0F02;
        }

        /// <summary>
        /// The page byte is read first, then two lists back to back; the limit list starts wherever
        /// PSubTypeInfo.readLoop stops, so the first loop must consume exactly its own entries.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            PCustomDataType.PSubTypeInfo.readLoop(msdata, list);
            PCustomDataType.PLimitGoods.readLoop(msdata, limit);
        }

    }

    public class MallSubGoodsInfoMsg_15_4
    {
        public byte page;
        public byte subType;
        public List<PCustomDataType.PLimitGoods> limit = new List<PCustomDataType.PLimitGoods>();


        public MallSubGoodsInfoMsg_15_4()
        {
        }

        public static int getCode()
        {
            return 0x0F04;
        }

        /// <summary>
        /// Two single bytes, page and subType, come before the PLimitGoods list, which uses the
        /// same record type as the limit list in MallLimitInfoMsg_15_2.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            subType = proto_util.readUByte(msdata);
            PCustomDataType.PLimitGoods.readLoop(msdata, limit);
        }

    }
}
