using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface PowerInfoMsg{
  type: number; // 0:登录 1：获取
  list: PPower[]; 
}
*/
// 请求功能宝物信息(服务器到客户端)
// Code:14337
public class PowerInfoMsg_56_1{
	public byte type;
	public List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();

	public static int getCode(){return 14337;}

	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		PCustomDataType.PPower.readLoop(msdata, list);
	}
}

/*
export interface PowerUpdateMsg{
  list: PPower[]; 
  isSpec: boolean; // 是否居于背包中的物品
}
*/
// 推送功能宝物更新(服务器到客户端)
// Code:14338
public class PowerUpdateMsg_56_2{
	public bool isSpec;
	public List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();

	public static int getCode(){return 14338;}

	public void read(MemoryStream msdata){
		PCustomDataType.PPower.readLoop(msdata, list);
		isSpec = proto_util.readBool(msdata);
	}
}

/*
export interface PowerRemoveMsg{
  code: number; // 错误码
  repos: number; // 操作位置
  list: number[]; // 卸载功能宝物
}
*/
// 卸载功能宝物(客户端到服务器)
// Code:14339
public class PowerRemoveMsg_56_3{
	public ushort code;
	public byte repos;
	public List<uint> list = new List<uint>();

	public static int getCode(){return 14339;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		repos = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, list);
	}
}

/*
export interface PowerInlayMsg{
  code: number; // 错误码
}
*/
// 镶嵌功能宝物(客户端到服务器)
// Code:14340
public class PowerInlayMsg_56_4{
	public ushort code;

	public static int getCode(){return 14340;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface PowerOneKeyInlayMsg{
  code: number; // 错误码
}
*/
// 一键镶嵌功能宝物(客户端到服务器)
// Code:14341
public class PowerOneKeyInlayMsg_56_5{
	public ushort code;

	public static int getCode(){return 14341;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface PowerEatMsg{
  code: number; // 错误码
  repos: number; // 操作源位置
  id: number; // 装备唯一ID
}
*/
// 装备吸收功能宝物(服务器到客户端)
// Code:14342
public class PowerEatMsg_56_6{
	public ushort code;
	public byte repos;
	public uint id;

	public static int getCode(){return 14342;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		repos = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
	}
}

/*
export interface PowerCombineMsg{
  code: number; // 错误码
  powerId: number; // 需要生成的宝物ID
  num: number; // 需要合成的数量
}
*/
// 手动合成功能宝物(客户端到服务器)
// Code:14343
public class PowerCombineMsg_56_7{
	public ushort code;
	public uint powerId;
	public ushort num;

	public static int getCode(){return 14343;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		powerId = proto_util.readUInt(msdata);
		num = proto_util.readUShort(msdata);
	}
}

}
