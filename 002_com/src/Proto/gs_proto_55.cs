using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface GuildWarPrepareMsg{
  type: number; // 1:初赛 2:复赛
  round: number; // 当前轮次轮次 1：第一轮 。。。。。。。n：第n轮
  time: number; // 等待时间
}
*/
// 请求公会战预备(服务器到客户端)
// Code:14081
public class GuildWarPrepareMsg_55_1{
	public byte type;
	public byte round;
	public ushort time;

	public static int getCode(){return 14081;}

	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		round = proto_util.readUByte(msdata);
		time = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarStartMsg{
  type: number; // 1:初赛 2:复赛
  round: number; // 轮次 1：第一轮 。。。。。。。n：第n轮
  time: number; // 持续时间
}
*/
// 请求公会战开始(服务器到客户端)
// Code:14082
public class GuildWarStartMsg_55_2{
	public byte type;
	public byte round;
	public ushort time;

	public static int getCode(){return 14082;}

	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		round = proto_util.readUByte(msdata);
		time = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarEndMsg{
  type: number; // 1:初赛 2:复赛
  round: number; // 当前轮次 1：第一轮 。。。。。。。n：第n轮
}
*/
// 请求公会战结束(服务器到客户端)
// Code:14083
public class GuildWarEndMsg_55_3{
	public byte type;
	public byte round;

	public static int getCode(){return 14083;}

	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		round = proto_util.readUByte(msdata);
	}
}

/*
export interface GuildWarStartMatchMsg{
  code: number; // 错误码
}
*/
// 请求公会战匹配(服务器到客户端)
// Code:14084
public class GuildWarStartMatchMsg_55_4{
	public ushort code;

	public static int getCode(){return 14084;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarCancelMatchMsg{
  code: number; // 错误码
}
*/
// 请求公会战取消匹配(客户端到服务器)
// Code:14085
public class GuildWarCancelMatchMsg_55_5{
	public ushort code;

	public static int getCode(){return 14085;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarScoreRankMsg{
  sum: number; // 公会总数
  info: PGuildWarScoreRank[];
}
*/
// 公会战积分排名(服务器到客户端)
// Code:14086
public class GuildWarScoreRankMsg_55_6{
	public byte sum;
	public List<PCustomDataType.PGuildWarScoreRank> info = new List<PCustomDataType.PGuildWarScoreRank>();

	public static int getCode(){return 14086;}

	public void read(MemoryStream msdata){
		sum = proto_util.readUByte(msdata);
		PCustomDataType.PGuildWarScoreRank.readLoop(msdata, info);
	}
}

/*
export interface GuildWarTeamInfoMsg{
  sum: number; // 公会总数
  info: PGuildWarTeamInfo[];
}
*/
// 公会战公会参赛者信息(服务器到客户端)
// Code:14087
public class GuildWarTeamInfoMsg_55_7{
	public byte sum;
	public List<PCustomDataType.PGuildWarTeamInfo> info = new List<PCustomDataType.PGuildWarTeamInfo>();

	public static int getCode(){return 14087;}

	public void read(MemoryStream msdata){
		sum = proto_util.readUByte(msdata);
		PCustomDataType.PGuildWarTeamInfo.readLoop(msdata, info);
	}
}

/*
export interface GuildWarSelfInfoMsg{
  joinCount: number; // 公会战参战次数
  count: number; // 公会战个人总次数
  winCount: number; // 公会战个人战胜次数
  guildPos: number; // 当前公会战公会位置
  guildScore: number; // 当前公会战公会分数
}
*/
// 公会战个人信息(服务器到客户端)
// Code:14088
public class GuildWarSelfInfoMsg_55_8{
	public byte joinCount;
	public byte count;
	public byte winCount;
	public ushort guildPos;
	public ushort guildScore;

	public static int getCode(){return 14088;}

	public void read(MemoryStream msdata){
		joinCount = proto_util.readUByte(msdata);
		count = proto_util.readUByte(msdata);
		winCount = proto_util.readUByte(msdata);
		guildPos = proto_util.readUShort(msdata);
		guildScore = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarMatchResultMsg{
  info: PGuildWarMatchResult[];
}
*/
// 公会战匹配结果(服务器到客户端)
// Code:14089
public class GuildWarMatchResultMsg_55_9{
	public List<PCustomDataType.PGuildWarMatchResult> info = new List<PCustomDataType.PGuildWarMatchResult>();

	public static int getCode(){return 14089;}

	public void read(MemoryStream msdata){
		PCustomDataType.PGuildWarMatchResult.readLoop(msdata, info);
	}
}

/*
export interface GuildWarReadyMsg{
  code: number; // 错误码 1人数不满足 2玩家等级不足 3公会全员不等级不足 4玩家开启时间不足 5公会已在准备战斗 6公会不是中心地 7公会不是威望最高
}
*/
// 公会战副本准备(客户端到服务器)
// Code:14090
public class GuildWarReadyMsg_55_10{
	public ushort code;

	public static int getCode(){return 14090;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarStartFightMsg{
  time: number; // 战斗持续时间
}
*/
// 公会战副本战斗开始(服务器到客户端)
// Code:14091
public class GuildWarStartFightMsg_55_11{
	public uint time;

	public static int getCode(){return 14091;}

	public void read(MemoryStream msdata){
		time = proto_util.readUInt(msdata);
	}
}

/*
export interface GuildWarBattleResultMsg{
  result: number; // 战斗结果 1:成功 2:失败
  times: number; // 连胜次数
  score: number; // 获得成绩
  devotion: number; // 获得公会贡献
  reward: PKeyValue[]; // 公会战奖励
}
*/
// 公会战副本战斗结算(服务器到客户端)
// Code:14092
public class GuildWarBattleResultMsg_55_12{
	public byte result;
	public byte times;
	public ushort score;
	public ushort devotion;
	public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

	public static int getCode(){return 14092;}

	public void read(MemoryStream msdata){
		result = proto_util.readUByte(msdata);
		times = proto_util.readUByte(msdata);
		score = proto_util.readUShort(msdata);
		devotion = proto_util.readUShort(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, reward);
	}
}

/*
export interface GuildWarVsInfoMsg{
  round: number; // 轮次 1：第一轮 。。。。。。。n：第n轮
  info: PGuildWarVsInfo[]; // 当前轮次对战信息
}
*/
// 公会战副本轮次对战信息(服务器到客户端)
// Code:14093
public class GuildWarVsInfoMsg_55_13{
	public byte round;
	public List<PCustomDataType.PGuildWarVsInfo> info = new List<PCustomDataType.PGuildWarVsInfo>();

	public static int getCode(){return 14093;}

	public void read(MemoryStream msdata){
		round = proto_util.readUByte(msdata);
		PCustomDataType.PGuildWarVsInfo.readLoop(msdata, info);
	}
}

/*
export interface GuildWarFootholdMsg{
  myGuildName: string;
  myGuildScore: number;
  youGuildName: string;
  youGuildScore: number;
  info: PGuildWarFoothold[]; // 当前轮次占领据点信息
}
*/
// 公会战据点信息(服务器到客户端)
// Code:14094
public class GuildWarFootholdMsg_55_14{
	public uint myGuildScore;
	public uint youGuildScore;
	public string myGuildName = string.Empty;
	public string youGuildName = string.Empty;
	public List<PCustomDataType.PGuildWarFoothold> info = new List<PCustomDataType.PGuildWarFoothold>();

	public static int getCode(){return 14094;}

	public void read(MemoryStream msdata){
		myGuildName = proto_util.readString(msdata);
		myGuildScore = proto_util.readUInt(msdata);
		youGuildName = proto_util.readString(msdata);
		youGuildScore = proto_util.readUInt(msdata);
		PCustomDataType.PGuildWarFoothold.readLoop(msdata, info);
	}
}

/*
export interface GuildWarOccupyFootholdMsg{
  code: number; // 错误码
}
*/
// 公会战占领据点(客户端到服务器)
// Code:14095
public class GuildWarOccupyFootholdMsg_55_15{
	public ushort code;

	public static int getCode(){return 14095;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarFootholdUpdateMsg{
  id: number; // 据点id
  state: number; // 据点状态 0 无人占领，1敌方占领中, 2敌人战斗中，3敌方占领完成 4 己方占领中 5自己战斗中 6电脑敌人占领完成
  isOccupy: boolean; // 自己是否当前占领
  roleNum: number; // 据点角色数量
}
*/
// 公会战据点状态变化(服务器到客户端)
// Code:14096
public class GuildWarFootholdUpdateMsg_55_16{
	public ushort id;
	public byte state;
	public bool isOccupy;
	public byte roleNum;

	public static int getCode(){return 14096;}

	public void read(MemoryStream msdata){
		id = proto_util.readUShort(msdata);
		state = proto_util.readUByte(msdata);
		isOccupy = proto_util.readBool(msdata);
		roleNum = proto_util.readUByte(msdata);
	}
}

/*
export interface GuildWarGuildScoreUpdateMsg{
  myGuildScore: number;
  youGuildScore: number;
}
*/
// 公会战公会分数变化(服务器到客户端)
// Code:14097
public class GuildWarGuildScoreUpdateMsg_55_17{
	public uint myGuildScore;
	public uint youGuildScore;

	public static int getCode(){return 14097;}

	public void read(MemoryStream msdata){
		myGuildScore = proto_util.readUInt(msdata);
		youGuildScore = proto_util.readUInt(msdata);
	}
}

/*
export interface GuildWarRankMsg{
  info: PGuildWarRank[];
}
*/
// 公会战副本排行榜(服务器到客户端)
// Code:14098
public class GuildWarRankMsg_55_18{
	public List<PCustomDataType.PGuildWarRank> info = new List<PCustomDataType.PGuildWarRank>();

	public static int getCode(){return 14098;}

	public void read(MemoryStream msdata){
		PCustomDataType.PGuildWarRank.readLoop(msdata, info);
	}
}

/*
export interface GuildWarFlagMsg{
  flag: boolean; // 旗子状态true:拔除 false插入
}
*/
// 公会战副本自己占有据点插拔旗(服务器到客户端)
// Code:14099
public class GuildWarFlagMsg_55_19{
	public bool flag;

	public static int getCode(){return 14099;}

	public void read(MemoryStream msdata){
		flag = proto_util.readBool(msdata);
	}
}

/*
export interface GuildWarFootholdScoreMsg{
  isOccupy: boolean; // 是否自己占领
  score: number; // 占领人数分数
  friendNum: number; // 自己角色在该据点个数
  enemyNum: number; // 敌对角色在该据点个数
}
*/
// 公会战副本据点分数变化(服务器到客户端)
// Code:14100
public class GuildWarFootholdScoreMsg_55_20{
	public bool isOccupy;
	public ushort score;
	public byte friendNum;
	public byte enemyNum;

	public static int getCode(){return 14100;}

	public void read(MemoryStream msdata){
		isOccupy = proto_util.readBool(msdata);
		score = proto_util.readUShort(msdata);
		friendNum = proto_util.readUByte(msdata);
		enemyNum = proto_util.readUByte(msdata);
	}
}

/*
export interface GuildWarQuitFootholdMsg{
  code: number; // 错误码 1自己已经拔掉旗子离开了，不需要离开
}
*/
// 公会战副本撤离据点(客户端到服务器)
// Code:14101
public class GuildWarQuitFootholdMsg_55_21{
	public ushort code;

	public static int getCode(){return 14101;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarPrepareQuitFootholdMsg{
  time: number; // 撤离等待时间
}
*/
// 公会战副本撤离准备时间(服务器到客户端)
// Code:14102
public class GuildWarPrepareQuitFootholdMsg_55_22{
	public byte time;

	public static int getCode(){return 14102;}

	public void read(MemoryStream msdata){
		time = proto_util.readUByte(msdata);
	}
}

/*
export interface GuildWarFootholdRoleInfoMsg{
  id: number; // 据点id
  myInfo: PFootholdRoleInfo[]; // 己方信息
  youInfo: PFootholdRoleInfo[]; // 敌方信息
}
*/
// 公会战副本据点角色信息(服务器到客户端)
// Code:14103
public class GuildWarFootholdRoleInfoMsg_55_23{
	public ushort id;
	public List<PCustomDataType.PFootholdRoleInfo> myInfo = new List<PCustomDataType.PFootholdRoleInfo>();
	public List<PCustomDataType.PFootholdRoleInfo> youInfo = new List<PCustomDataType.PFootholdRoleInfo>();

	public static int getCode(){return 14103;}

	public void read(MemoryStream msdata){
		id = proto_util.readUShort(msdata);
		PCustomDataType.PFootholdRoleInfo.readLoop(msdata, myInfo);
		PCustomDataType.PFootholdRoleInfo.readLoop(msdata, youInfo);
	}
}

/*
export interface GuildWarUndoFootholdMsg{
  code: number; // 错误码
}
*/
// 公会战副本撤离取消(客户端到服务器)
// Code:14104
public class GuildWarUndoFootholdMsg_55_24{
	public ushort code;

	public static int getCode(){return 14104;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}

/*
export interface GuildWarFootholdResultMsg{
  isWin: boolean;
  score: number; // 当前积分
  kill: number; // 斩杀数量
  dead: number; // 死亡次数
  goods: PKeyValue[]; // 获得物品(key:货币id；value:数量0表示物品：物品id=额外值 key：0表示货币；value：数量)
}
*/
// 公会战副本结算(服务器到客户端)
// Code:14105
public class GuildWarFootholdResultMsg_55_25{
	public bool isWin;
	public ushort score;
	public ushort kill;
	public ushort dead;
	public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();

	public static int getCode(){return 14105;}

	public void read(MemoryStream msdata){
		isWin = proto_util.readBool(msdata);
		score = proto_util.readUShort(msdata);
		kill = proto_util.readUShort(msdata);
		dead = proto_util.readUShort(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, goods);
	}
}

}
