/*
 * Three nation messages. Each one fills its fields from a received stream with read and reports a
 * fixed message number through the static getCode. The donate and select messages read a leading
 * code and then their values, and the info message reads three length-prefixed lists. None of them
 * writes itself, so the read order must match what the sender emits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace Proto{
//国度捐献请求
//request
public class NationDonateMsg_9_3{
    public ushort code;
    public uint gold;
    public uint diam;
    public NationDonateMsg_9_3(){}
    public static int getCode() { return 2307; }
    public void read(MemoryStream msdata){
        code = proto_util.readUShort(msdata);
        gold = proto_util.readUInt(msdata);
        diam = proto_util.readUInt(msdata);
    }
}

//国度信息
//response
public class NationInfoMsg_9_2{
    /// <summary>
    /// The lists start empty and read only appends to them, so reading twice into one instance
    /// doubles their contents.
    /// </summary>
    public List<uint> power = new List<uint>();
    public List<PCustomDataType.PNationGwy> gwy = new List<PCustomDataType.PNationGwy>();
    public List<PCustomDataType.PBuff> buff = new List<PCustomDataType.PBuff>();
    public NationInfoMsg_9_2(){}
    public static int getCode() { return 2306; }
    public void read(MemoryStream msdata){
        proto_util.readLoopUInt(msdata, power);
        PCustomDataType.PNationGwy.readLoop(msdata, gwy);
        PCustomDataType.PBuff.readLoop(msdata, buff);
    }
}

//任命/弹劾公务员
//request
public class NationSelectMsg_9_1{
    public ushort code;
    public byte type;
    public byte id;
    public NationSelectMsg_9_1(){}
    public static int getCode() { return 2305; }
    public void read(MemoryStream msdata){
        code = proto_util.readUShort(msdata);
        type = proto_util.readUByte(msdata);
        id = proto_util.readUByte(msdata);
    }
}

}//namespace
