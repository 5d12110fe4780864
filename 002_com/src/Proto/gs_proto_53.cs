using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface LivenessCoinMsg{
  value: number; // 金币值
}
*/
// 每日活跃-소탕금화获得(服务器到客户端)
// Code:13568
public class LivenessCoinMsg_53_0{
	public uint value;

	public static int getCode(){return 13568;}

	public void read(MemoryStream msdata){
		value = proto_util.readUInt(msdata);
	}
}

/*
export interface LivenessInfoMsg{
  value: number; // 각 항목별 얻은 활약도
  rewardInfo: number[]; // 領取獎勵的id
  info: PLiveness[]; // 除掉已領取的id，和沒達到條件的id
}
*/
// 每日活跃-소탕보상정보(服务器到客户端)
// Code:13569
public class LivenessInfoMsg_53_1{
	public ushort value;
	public List<ushort> rewardInfo = new List<ushort>();
	public List<PCustomDataType.PLiveness> info = new List<PCustomDataType.PLiveness>();

	public static int getCode(){return 13569;}

	public void read(MemoryStream msdata){
		value = proto_util.readUShort(msdata);
		proto_util.readLoopUShort(msdata, rewardInfo);
		PCustomDataType.PLiveness.readLoop(msdata, info);
	}
}

/*
export interface LivenessInfoUpdateMsg{
  value: number; // 얻은 활약도
  info: PLiveness; // 除掉已領取的id，和沒達到條件的id
}
*/
// 每日活跃-소탕보상정보추가(服务器到客户端)
// Code:13570
public class LivenessInfoUpdateMsg_53_2{
	public ushort value;
	public PCustomDataType.PLiveness info = new PCustomDataType.PLiveness();

	public static int getCode(){return 13570;}

	public void read(MemoryStream msdata){
		value = proto_util.readUShort(msdata);
		info.read(msdata);
	}
}

/*
export interface LivenessGetRewardMsg{
  code: number;
  id: number; // 领奖ID
}
*/
// 每日活跃-보상领取请求(客户端到服务器)
// Code:13571
public class LivenessGetRewardMsg_53_3{
	public ushort code;
	public ushort id;

	public static int getCode(){return 13571;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		id = proto_util.readUShort(msdata);
	}
}

}
