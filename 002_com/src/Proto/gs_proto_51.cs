using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface WingOnMsg{
  isSucc: boolean; // 是否成功
  code: number; // 失败原因
}
*/
// 翅膀开启(服务器到客户端)
// Code:13060
public class WingOnMsg_51_4{
	public bool isSucc;
	public ushort code;

	public static int getCode(){return 13060;}

	public void read(MemoryStream msdata){
		isSucc = proto_util.readBool(msdata);
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface WingPresentWingStateMsg{
  list: PKeyValue[]; // 最新状态(key:职业，value:状态)
}
*/
// 推送职业最新翅膀状态(服务器到客户端)
// Code:13063
public class WingPresentWingStateMsg_51_7{
	public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();

	public static int getCode(){return 13063;}

	public void read(MemoryStream msdata){
		PCustomDataType.PKeyValue.readLoop(msdata, list);
	}
}

/*
export interface WingInfoMsg{
  level: number; // 等级
  growAdd: number[]; // 强度加成属性(key:属性类型，unit32id的低16位；value:属性值)
  awakeAdd: PKeyValue[]; // 觉醒系属性加成(key:属性类型；value:属性值)
  changeAdd: PKeyValue[]; // 幻化属性加成(key:幻化id；value:持续时间)
  growList: PKeyValue[]; // 强度系列(key:战技id；value:等级)
  changeList: number[]; // 幻化列表(hh同华丽ss低16位是模型id,hh会随时间消失，存储的是消失的时间)
  awakeBlessList: PKeyValue[]; // 祝福类型(key:祝福类型；value:0|1 结束|开始)
}
*/
// 翅膀信息(服务器到客户端)
// Code:13058
public class WingInfoMsg_51_2{
	public byte level;
	public List<uint> growAdd = new List<uint>();
	public List<PCustomDataType.PKeyValue> awakeAdd = new List<PCustomDataType.PKeyValue>();
	public List<PCustomDataType.PKeyValue> changeAdd = new List<PCustomDataType.PKeyValue>();
	public List<PCustomDataType.PKeyValue> growList = new List<PCustomDataType.PKeyValue>();
	public List<uint> changeList = new List<uint>();
	public List<PCustomDataType.PKeyValue> awakeBlessList = new List<PCustomDataType.PKeyValue>();

	public static int getCode(){return 13058;}

	public void read(MemoryStream msdata){
		level = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, growAdd);
		PCustomDataType.PKeyValue.readLoop(msdata, awakeAdd);
		PCustomDataType.PKeyValue.readLoop(msdata, changeAdd);
		PCustomDataType.PKeyValue.readLoop(msdata, growList);
		proto_util.readLoopUInt(msdata, changeList);
		PCustomDataType.PKeyValue.readLoop(msdata, awakeBlessList);
	}
}

/*
export interface WingUpMsg{
  isSucc: boolean; // 是否成功
  code: number; // 失败原因
}
*/
// 翅膀升星(服务器到客户端)
// Code:13059
public class WingUpMsg_51_3{
	public bool isSucc;
	public ushort code;

	public static int getCode(){return 13059;}

	public void read(MemoryStream msdata){
		isSucc = proto_util.readBool(msdata);
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface WingUpMsg{
  code: number; // 错误码
}
*/
// 翅膀升星(客户端到服务器)
// Code:13060
public class WingUpMsg_51_4{
	public ushort code;

	public static int getCode(){return 13060;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface WingOnMsg{
  code: number; // 错误码
}
*/
// 翅膀开启(客户端到服务器)
// Code:13061
public class WingOnMsg_51_5{
	public ushort code;

	public static int getCode(){return 13061;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

}
