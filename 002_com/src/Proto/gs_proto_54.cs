using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface RedPacketMoneyMsg{
  packetMoney: number; // 可送礼金额
}
*/
// 可送红包金额(服务器到客户端)
// Code:13824
public class RedPacketMoneyMsg_54_0{
	public uint packetMoney;

	public static int getCode(){return 13824;}

	public void read(MemoryStream msdata){
		packetMoney = proto_util.readUInt(msdata);
	}
}

/*
export interface RedPacketInfoMsg{
  sendMoney: number; // 本周共发送礼金
  sendPacket: number; // 本周发送主ID
  receiveDiam: number; // 本周共收礼金
  receivePacket: number; // 本周共收到主ID
  bestLuck: number; // 本周收到最佳手气
}
*/
// 红包主要信息(服务器到客户端)
// Code:13825
public class RedPacketInfoMsg_54_1{
	public uint sendMoney;
	public uint sendPacket;
	public uint receiveDiam;
	public uint receivePacket;
	public ushort bestLuck;

	public static int getCode(){return 13825;}

	public void read(MemoryStream msdata){
		sendMoney = proto_util.readUInt(msdata);
		sendPacket = proto_util.readUInt(msdata);
		receiveDiam = proto_util.readUInt(msdata);
		receivePacket = proto_util.readUInt(msdata);
		bestLuck = proto_util.readUShort(msdata);
	}
}

/*
export interface RedPacketPresentPacketMsg{
  code: number; // 红包错误码
  packetId: number; // 红包ID
}
*/
// 发送红包(服务器到客户端)
// Code:13826
public class RedPacketPresentPacketMsg_54_2{
	public ushort code;
	public uint packetId;

	public static int getCode(){return 13826;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		packetId = proto_util.readUInt(msdata);
	}
}

/*
export interface RedPacketNewMsg{
  idList: number[]; // 可抢红包ID列表
}
*/
// 全新红包推送(服务器到客户端)
// Code:13827
public class RedPacketNewMsg_54_3{
	public List<uint> idList = new List<uint>();

	public static int getCode(){return 13827;}

	public void read(MemoryStream msdata){
		proto_util.readLoopUInt(msdata, idList);
	}
}

/*
export interface RedPacketPacketInfoMsg{
  code: number; // 错误码
  packet: PRecvRedPacket; // 抢到的礼金
  blessWords: string; // 祝福言
}
*/
// 抢到的红包(服务器到客户端)
// Code:13828
public class RedPacketPacketInfoMsg_54_4{
	public ushort code;
	public PCustomDataType.PRecvRedPacket packet = new PCustomDataType.PRecvRedPacket();
	public string blessWords = string.Empty;

	public static int getCode(){return 13828;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		packet.read(msdata);
		blessWords = proto_util.readString(msdata);
	}
}

/*
export interface RedPacketBlessWordsMsg{
  code: number; // 错误码
  packetId: number; // 红包ID
  blessWords: string; // 祝福言
}
*/
// 发送红包祝福言(客户端到服务器)
// Code:13829
public class RedPacketBlessWordsMsg_54_5{
	public ushort code;
	public uint packetId;
	public string blessWords = string.Empty;

	public static int getCode(){return 13829;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		packetId = proto_util.readUInt(msdata);
		blessWords = proto_util.readString(msdata);
	}
}

/*
export interface RedPacketShowRoleLuckMsg{
  page: number; // 当前页
  totalPage: number; // 总页数
  packetId: number; // 红包ID
  bestId: number; // 已抢最佳人
  recvNum: number; // 已领取数
  totalNum: number; // 总数量
  list: PRecvPacketRole[]; // 获得红包离开者
}
*/
// 查看离开的角色抢到红包手气(客户端到服务器)
// Code:13830
public class RedPacketShowRoleLuckMsg_54_6{
	public byte page;
	public byte totalPage;
	public uint packetId;
	public ulong bestId;
	public byte recvNum;
	public byte totalNum;
	public List<PCustomDataType.PRecvPacketRole> list = new List<PCustomDataType.PRecvPacketRole>();

	public static int getCode(){return 13830;}

	public void read(MemoryStream msdata){
		page = proto_util.readUByte(msdata);
		totalPage = proto_util.readUByte(msdata);
		packetId = proto_util.readUInt(msdata);
		bestId = proto_util.readULong(msdata);
		recvNum = proto_util.readUByte(msdata);
		totalNum = proto_util.readUByte(msdata);
		PCustomDataType.PRecvPacketRole.readLoop(msdata, list);
	}
}

/*
export interface RedPacketSendInfoMsg{
  page: number; // 当前页
  totalPage: number; // 总页数
  list: PSendRedPacket[];
}
*/
// 发送红包记录(服务器到客户端)
// Code:13831
public class RedPacketSendInfoMsg_54_7{
	public byte page;
	public byte totalPage;
	public List<PCustomDataType.PSendRedPacket> list = new List<PCustomDataType.PSendRedPacket>();

	public static int getCode(){return 13831;}

	public void read(MemoryStream msdata){
		page = proto_util.readUByte(msdata);
		totalPage = proto_util.readUByte(msdata);
		PCustomDataType.PSendRedPacket.readLoop(msdata, list);
	}
}

/*
export interface RedPacketRecvInfoMsg{
  page: number; // 当前页
  totalPage: number; // 总页数
  list: PRecvRedPacket[];
}
*/
// 领取红包记录(服务器到客户端)
// Code:13832
public class RedPacketRecvInfoMsg_54_8{
	public byte page;
	public byte totalPage;
	public List<PCustomDataType.PRecvRedPacket> list = new List<PCustomDataType.PRecvRedPacket>();

	public static int getCode(){return 13832;}

	public void read(MemoryStream msdata){
		page = proto_util.readUByte(msdata);
		totalPage = proto_util.readUByte(msdata);
		PCustomDataType.PRecvRedPacket.readLoop(msdata, list);
	}
}

/*
export interface RedPacketGrabMsg{
  code: number; // 错误码
  packetId: number; // 红包ID
  receiveDiam: number; // 获得钻石
}
*/
// 抢夺红包(客户端到服务器)
// Code:13833
public class RedPacketGrabMsg_54_9{
	public ushort code;
	public uint packetId;
	public uint receiveDiam;

	public static int getCode(){return 13833;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		packetId = proto_util.readUInt(msdata);
		receiveDiam = proto_util.readUInt(msdata);
	}
}

/*
export interface RedPacketNotifyGrabedMsg{
  roleId: number; // 角色ID
  job: number; // 角色职业
  name: string; // 角色名
  diam: number; // 抢取数量
}
*/
// 红包被抢推送(服务器到客户端)
// Code:13834
public class RedPacketNotifyGrabedMsg_54_10{
	public ulong roleId;
	public byte job;
	public string name = string.Empty;
	public uint diam;

	public static int getCode(){return 13834;}

	public void read(MemoryStream msdata){
		roleId = proto_util.readULong(msdata);
		job = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		diam = proto_util.readUInt(msdata);
	}
}

}
