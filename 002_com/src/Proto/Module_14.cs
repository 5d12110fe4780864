/*
 * Writes the payloads of a family of item and gem requests into a MemoryStream the caller
 * supplies. Each method appends its arguments in parameter order through proto_util helpers.
 * Nothing is returned and no state is kept, so the caller owns the stream and its position. The
 * field order here must match the order in which the receiver reads them. Many methods share the
 * same single-uint-id layout and differ only in which request the caller pairs them with. Lists
 * are passed whole to loop helpers, which decide how their length is encoded.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class Module_14
    {
        /// <summary>
        /// n is a byte, so counts above 255 cannot be expressed in this layout.
        /// </summary>
        public static void write_14_1(MemoryStream msdata, uint id, byte n)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUByte(msdata,n);
        }
        public static void write_14_2(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_3(MemoryStream msdata, uint id, bool isAutoBuy)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeBool(msdata,isAutoBuy);
        }
        public static void write_14_4(MemoryStream msdata, uint prevId, uint nextId)
        {
    		proto_util.writeUInt(msdata,prevId);
    		proto_util.writeUInt(msdata,nextId);
        }
        /// <summary>
        /// Writes only the list, passed whole to writeLoopUInt, so an empty list yields whatever
        /// that helper writes for zero elements.
        /// </summary>
        public static void write_14_5(MemoryStream msdata, List<uint> list)
        {
            proto_util.writeLoopUInt(msdata, list);
        }
        public static void write_14_6(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_7(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_8(MemoryStream msdata, uint id, byte repos)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUByte(msdata,repos);
        }
        public static void write_14_9(MemoryStream msdata, uint goodsId)
        {
    		proto_util.writeUInt(msdata,goodsId);
        }
        public static void write_14_10(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        /// <summary>
        /// The order is id, then the auto-buy flag, then the lockIds list, which keeps the
        /// fixed-size fields ahead of the variable-length list.
        /// </summary>
        public static void write_14_11(MemoryStream msdata, uint id, bool isautobuy, List<uint> lockIds)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeBool(msdata,isautobuy);
            proto_util.writeLoopUInt(msdata, lockIds);
        }
        public static void write_14_12(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_13(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_14(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_15(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_16(MemoryStream msdata, uint id, byte pos)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUByte(msdata,pos);
        }
        public static void write_14_17(MemoryStream msdata, uint id, byte pos)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUByte(msdata,pos);
        }
        /// <summary>
        /// Writes nothing, so the stream is left unchanged.
        /// </summary>
        public static void write_14_18(MemoryStream msdata)
        {
        }
        public static void write_14_21(MemoryStream msdata, uint id, uint stoneid)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUInt(msdata,stoneid);
        }
        public static void write_14_22(MemoryStream msdata, uint id, uint stoneid)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUInt(msdata,stoneid);
        }
        /// <summary>
        /// Writes three uints in the order id, stoneid, upgradeid; write_14_21 and write_14_22
        /// share the first two fields.
        /// </summary>
        public static void write_14_23(MemoryStream msdata, uint id, uint stoneid, uint upgradeid)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUInt(msdata,stoneid);
    		proto_util.writeUInt(msdata,upgradeid);
        }
        /// <summary>
        /// Writes id and the opt byte, then hands each gem entry's layout to
        /// POneKeyGemUpgrade.writeLoop, so changing that type changes this message.
        /// </summary>
        public static void write_14_24(MemoryStream msdata, uint id, byte opt, List<PCustomDataType.POneKeyGemUpgrade> gemList)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, opt);
            PCustomDataType.POneKeyGemUpgrade.writeLoop(msdata, gemList);
        }
        public static void write_14_30(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_14_35(MemoryStream msdata)
        {
        }
    }
}
