using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface FlowerCharmMsg{
  charm: number; // 魅力值
}
*/
// 魅力值变化(服务器到客户端)
// Code:13314
public class FlowerCharmMsg_52_2{
	public uint charm;

	public static int getCode(){return 13314;}

	public void read(MemoryStream msdata){
		charm = proto_util.readUInt(msdata);
	}
}

/*
export interface FlowerReadMsg{
  code: number;
  presentTime: number;
  type: number;
  times: number;
  sender: PFlowerRole; // 送花角色信息
}
*/
// 阅读鲜花感谢信息(服务器到客户端)
// Code:13318
public class FlowerReadMsg_52_6{
	public ushort code;
	public uint presentTime;
	public byte type;
	public ushort times;
	public PCustomDataType.PFlowerRole sender = new PCustomDataType.PFlowerRole();

	public static int getCode(){return 13318;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		presentTime = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		times = proto_util.readUShort(msdata);
		sender.read(msdata);
	}
}

/*
export interface FlowerEffectMsg{
  effectId: number;
  type: number;
  sendId: number;
  sendName: string;
  recvId: number;
  recvName: string;
  words: string;
  bigFlower: number;
  awardGoods: PKeyValue[];
}
*/
// 鲜花表白(服务器到客户端)
// Code:13321
public class FlowerEffectMsg_52_9{
	public uint effectId;
	public byte type;
	public ulong sendId;
	public string sendName = string.Empty;
	public ulong recvId;
	public string recvName = string.Empty;
	public string words = string.Empty;
	public byte bigFlower;
	public List<PCustomDataType.PKeyValue> awardGoods = new List<PCustomDataType.PKeyValue>();

	public static int getCode(){return 13321;}

	public void read(MemoryStream msdata){
		effectId = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		sendId = proto_util.readULong(msdata);
		sendName = proto_util.readString(msdata);
		recvId = proto_util.readULong(msdata);
		recvName = proto_util.readString(msdata);
		words = proto_util.readString(msdata);
		bigFlower = proto_util.readUByte(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, awardGoods);
	}
}

/*
export interface FlowerRecvCountMsg{
  count: number; // 收到的鲜花数
}
*/
// 维持活动现有鲜花数(服务器到客户端)
// Code:13313
public class FlowerRecvCountMsg_52_1{
	public uint count;

	public static int getCode(){return 13313;}

	public void read(MemoryStream msdata){
		count = proto_util.readUInt(msdata);
	}
}

/*
export interface FlowerRecvMsgNumMsg{
  num: number; // 消息数量:未读最大数100
}
*/
// 拥有鲜花收到致谢消息数量(服务器到客户端)
// Code:13317
public class FlowerRecvMsgNumMsg_52_5{
	public ushort num;

	public static int getCode(){return 13317;}

	public void read(MemoryStream msdata){
		num = proto_util.readUShort(msdata);
	}
}

/*
export interface FlowerReceiveMsg{
  list: PFlowerRecv[]; // 送花者列表,默认取最新送花
}
*/
// 新送鲜花角色列表(服务器到客户端)
// Code:13317
public class FlowerReceiveMsg_52_5{
	public List<PCustomDataType.PFlowerRecv> list = new List<PCustomDataType.PFlowerRecv>();

	public static int getCode(){return 13317;}

	public void read(MemoryStream msdata){
		PCustomDataType.PFlowerRecv.readLoop(msdata, list);
	}
}

/*
export interface FlowerPresentMsg{
  code: number; // 错误码
}
*/
// 赠送鲜花(服务器到客户端)
// Code:13315
public class FlowerPresentMsg_52_3{
	public ushort code;

	public static int getCode(){return 13315;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface FlowerRoleFlowerInfoMsg{
  code: number; // 错误码
  roleId: number;
  job: number;
  sex: number;
  lvl: number;
  name: string;
  flower: number;
}
*/
// 角色鲜花信息(服务器到客户端)
// Code:13316
public class FlowerRoleFlowerInfoMsg_52_4{
	public ushort code;
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public byte sex;
	public ushort lvl;
	public uint flower;

	public static int getCode(){return 13316;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		flower = proto_util.readUInt(msdata);
	}
}

/*
export interface FlowerGlobalHistoryMsg{
  list: PFlowerGlobal[]; // 历史记录
}
*/
// 全名送花历史记录(服务器到客户端)
// Code:13320
public class FlowerGlobalHistoryMsg_52_8{
	public List<PCustomDataType.PFlowerGlobal> list = new List<PCustomDataType.PFlowerGlobal>();

	public static int getCode(){return 13320;}

	public void read(MemoryStream msdata){
		PCustomDataType.PFlowerGlobal.readLoop(msdata, list);
	}
}

/*
export interface FlowerSelfHistoryMsg{
  list: PFlowerRecv[]; // 送花者列表,取最新送花
}
*/
// 个人收花记录(服务器到客户端)
// Code:13319
public class FlowerSelfHistoryMsg_52_7{
	public List<PCustomDataType.PFlowerRecv> list = new List<PCustomDataType.PFlowerRecv>();

	public static int getCode(){return 13319;}

	public void read(MemoryStream msdata){
		PCustomDataType.PFlowerRecv.readLoop(msdata, list);
	}
}

/*
export interface FlowerCatchFlowerMsg{
  code: number; // 错误码
  goodsId: number; // 鲜花物品id
}
*/
// 请求手动使用鲜花(客户端到服务器)
// Code:13322
public class FlowerCatchFlowerMsg_52_10{
	public ushort code;
	public uint goodsId;

	public static int getCode(){return 13322;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		goodsId = proto_util.readUInt(msdata);
	}
}

/*
export interface FlowerFlowerLogMsg{
  type: number; // 1:赠送 2:获赠
  page: number; // 分页
  totalPage: number; // 总页数
  list: PFlowerLog[];
}
*/
// 请求查看送花记录(客户端到服务器)
// Code:13323
public class FlowerFlowerLogMsg_52_11{
	public byte type;
	public byte page;
	public byte totalPage;
	public List<PCustomDataType.PFlowerLog> list = new List<PCustomDataType.PFlowerLog>();

	public static int getCode(){return 13323;}

	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		page = proto_util.readUByte(msdata);
		totalPage = proto_util.readUByte(msdata);
		PCustomDataType.PFlowerLog.readLoop(msdata, list);
	}
}

/*
export interface FlowerRecvLogUnreadMsg{
  state: number; // 1:通常提示、2:弹窗提示
}
*/
// 请求查看感谢信未读(服务器到客户端)
// Code:13325
public class FlowerRecvLogUnreadMsg_52_13{
	public byte state;

	public static int getCode(){return 13325;}

	public void read(MemoryStream msdata){
		state = proto_util.readUByte(msdata);
	}
}

}
