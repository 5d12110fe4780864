/*
 * Decodes binary server messages into plain objects, one class per message. Each class pairs a
 * static getCode with a read method. The getCode value equals the first number in the class name
 * times 256 plus the second. The read method fills public fields straight from a MemoryStream
 * through proto_util and PCustomDataType helpers. Each read consumes fields strictly in the order
 * its calls are written, so that order, not field declaration order, defines the layout, and
 * swapping two calls shifts every later value. Several classes return the same code with different
 * layouts, so the code alone does not decide which class decodes a message.
 */
using System.IO;
using System.Collections.Generic;
using Proto;
namespace Proto
{
//chat_sound_config
//客户端收到此消息开始缓冲聊天语音
public class ChatSoundConfigMsg_10_20
{
	
	/// <summary>
	/// Both strings start as string.Empty, so a fresh instance never holds null before read runs.
	/// </summary>
	public string soundKey = string.Empty;
	public string soundUrl = string.Empty;
	
	public ChatSoundConfigMsg_10_20(){}
	/// <summary>
	/// 2580 is 10 × 256 + 20, matching the two numbers in the class name, and every other getCode
	/// here follows the same rule.
	/// </summary>
	public static int getCode(){return 2580;}
	/// <summary>
	/// Reads the key first and the URL second; each readString call advances msdata past one
	/// string, so swapping them would put each value in the other field.
	/// </summary>
	public void read (MemoryStream msdata){
		
		this.soundKey = proto_util.readString(msdata);
		this.soundUrl = proto_util.readString(msdata);
	}
}
//chat_stranger
//陌生人聊天
public class ChatStangerMsg_10_22
{
	
	/// <summary>
	/// Starts empty and is passed to PStranger.readLoop; the field itself is never reassigned, so
	/// readers keep the same list object.
	/// </summary>
	public List<PCustomDataType.PStranger> list = new List<PCustomDataType.PStranger>();
	
	public ChatStangerMsg_10_22(){}
	public static int getCode(){return 2582;}
	public void read (MemoryStream msdata){
		
		// The whole body is this one list, so nothing is read before or after it.
		PCustomDataType.PStranger.readLoop(msdata,list);
	}
}
//chat_sys
//系统消息
public class ChatSysAnounceMsg_10_6
{
	
	public string content = string.Empty;
	/// <summary>
	/// Read right after content as a second string, with no flag telling whether it is present.
	/// </summary>
	public string httpLink = string.Empty;
	
	public ChatSysAnounceMsg_10_6(){}
	public static int getCode(){return 2566;}
	public void read (MemoryStream msdata){
		
		this.content = proto_util.readString(msdata);
		this.httpLink = proto_util.readString(msdata);
	}
}
//setting_get_all
//查询返回
public class SettingGetAllMsg_11_1
{
	
	/// <summary>
	/// key and val are separate lists, so an entry's key and value line up only by index; read
	/// never compares their lengths.
	/// </summary>
	public List<uint> key = new List<uint>();
	public List<uint> val = new List<uint>();
	
	public SettingGetAllMsg_11_1(){}
	public static int getCode(){return 2817;}
	public void read (MemoryStream msdata){
		
		// All of key is read before any of val, so the stream holds the two lists back to back
		// rather than as interleaved pairs.
		proto_util.readLoopUInt(msdata,key);
		proto_util.readLoopUInt(msdata,val);
	}
}
//setting_get_one_setting
//查询返回
public class SettingGetOneSettingMsg_11_1
{
	
	public string key = string.Empty;
	public string value = string.Empty;
	
	public SettingGetOneSettingMsg_11_1(){}
	/// <summary>
	/// Returns 2817 like SettingGetAllMsg_11_1 but reads two strings instead of two uint lists, so
	/// which class decodes a 2817 message has to be chosen outside this code.
	/// </summary>
	public static int getCode(){return 2817;}
	public void read (MemoryStream msdata){
		
		this.key = proto_util.readString(msdata);
		this.value = proto_util.readString(msdata);
	}
}
//setting_proto_forbid
//协议开关通知
public class SettingProtoForbidMsg_11_3
{
	
	/// <summary>
	/// section and method are single unsigned bytes, each 0 to 255, read section first.
	/// </summary>
	public byte section;
	public byte method;
	
	public SettingProtoForbidMsg_11_3(){}
	public static int getCode(){return 2819;}
	public void read (MemoryStream msdata){
		
		this.section = proto_util.readUByte(msdata);
		this.method = proto_util.readUByte(msdata);
	}
}
//setting_set_one_setting
//设置返回
public class SettingSetOneSettingMsg_11_2
{
	
	/// <summary>
	/// code comes before key on the wire; since both are uint, swapping the two reads would still
	/// decode without error but return each value in the wrong field.
	/// </summary>
	public uint code;
	public uint key;
	
	public SettingSetOneSettingMsg_11_2(){}
	public static int getCode(){return 2818;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUInt(msdata);
		this.key = proto_util.readUInt(msdata);
	}
}
//mail_del_all
//删除信件返回
public class MailDelAllMsg_12_7
{
	
	public ushort code;
	/// <summary>
	/// sort is one unsigned byte read after the ushort code.
	/// </summary>
	public byte sort;
	
	public MailDelAllMsg_12_7(){}
	/// <summary>
	/// 3079 is also returned by MailSendMsg_12_7, which reads only code and leaves any sort byte
	/// unread.
	/// </summary>
	public static int getCode(){return 3079;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.sort = proto_util.readUByte(msdata);
	}
}
//mail_del_mail
//删除信件返回
public class MailDelMailMsg_12_3
{
	
	public ushort code;
	/// <summary>
	/// Declared before mailIds but read after them: the wire order is code, the id list, then
	/// totalCount.
	/// </summary>
	public byte totalCount;
	public List<uint> mailIds = new List<uint>();
	
	public MailDelMailMsg_12_3(){}
	public static int getCode(){return 3075;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		// The id list sits between code and totalCount, so moving this call would read list data
		// as the count and the count as list data.
		proto_util.readLoopUInt(msdata,mailIds);
		// A byte, so the count ranges 0 to 255, and read does not check it against how many ids
		// the list just produced.
		this.totalCount = proto_util.readUByte(msdata);
	}
}
//mail_get_all_attach
//一键领取附件返回
public class MailGetAllAttachMsg_12_8
{
	
	public ushort code;
	public byte sort;
	
	public MailGetAllAttachMsg_12_8(){}
	public static int getCode(){return 3080;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.sort = proto_util.readUByte(msdata);
	}
}
//mail_get_box_list
//邮件列表返回
public class MailGetBoxListMsg_12_1
{
	
	public ushort code;
	/// <summary>
	/// Here totalCount comes before the list, the reverse of MailDelMailMsg_12_3, so the two
	/// layouts cannot be decoded by one reader.
	/// </summary>
	public byte totalCount;
	public List<PCustomDataType.PMailBasicInfo> mailList = new List<PCustomDataType.PMailBasicInfo>();
	
	public MailGetBoxListMsg_12_1(){}
	public static int getCode(){return 3073;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.totalCount = proto_util.readUByte(msdata);
		// Entries come from PMailBasicInfo.readLoop into mailList; read never uses totalCount to
		// decide how many to take.
		PCustomDataType.PMailBasicInfo.readLoop(msdata,mailList);
	}
}
//mail_new_mail_inform
//新邮件通知
public class MailNewMailInformMsg_12_6
{
	
	public ushort code;
	/// <summary>
	/// normalCount and guildCount are separate bytes, each 0 to 255, read in that order after code.
	/// </summary>
	public byte normalCount;
	public byte guildCount;
	
	public MailNewMailInformMsg_12_6(){}
	public static int getCode(){return 3078;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.normalCount = proto_util.readUByte(msdata);
		this.guildCount = proto_util.readUByte(msdata);
	}
}
//mail_send
//发送信件返回
public class MailSendMsg_12_7
{
	
	public ushort code;
	
	public MailSendMsg_12_7(){}
	/// <summary>
	/// Shares 3079 with MailDelAllMsg_12_7; this reader stops after the ushort code.
	/// </summary>
	public static int getCode(){return 3079;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//mail_take_attach
//读取附件返回(收取全部附件)
public class MailTakeAttachMsg_12_4
{
	
	public ushort code;
	public uint mailId;
	
	public MailTakeAttachMsg_12_4(){}
	public static int getCode(){return 3076;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		// mailId is a uint read right after the ushort code.
		this.mailId = proto_util.readUInt(msdata);
	}
}
//skill_absorb_hp
//吸血
public class SkillAbsorbHpMsg_13_15
{
	
	/// <summary>
	/// type is read before rid, petId and addHp.
	/// </summary>
	public byte type;
	public ulong rid;
	public uint petId;
	public uint addHp;
	
	public SkillAbsorbHpMsg_13_15(){}
	public static int getCode(){return 3343;}
	public void read (MemoryStream msdata){
		
		this.type = proto_util.readUByte(msdata);
		// rid is an unsigned 64-bit value; rid and petId are both read in every message whatever
		// type holds.
		this.rid = proto_util.readULong(msdata);
		this.petId = proto_util.readUInt(msdata);
		this.addHp = proto_util.readUInt(msdata);
	}
}
//skill_all_study
//一键升级技能返回
public class SkillAllStudyMsg_13_6
{
	
	public ushort code;
	/// <summary>
	/// The uint list follows code, the same layout SkillResetMsg_13_7 reads under a different code.
	/// </summary>
	public List<uint> skillids = new List<uint>();
	
	public SkillAllStudyMsg_13_6(){}
	public static int getCode(){return 3334;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		proto_util.readLoopUInt(msdata,skillids);
	}
}
//skill_buy_mp_bottle
//购买HP药剂返回
public class SkillBuyMpBottleMsg_13_27
{
	
	public ushort code;
	/// <summary>
	/// restNum follows code as a uint, the same layout as SkillUseMpBottleMsg_13_26.
	/// </summary>
	public uint restNum;
	
	public SkillBuyMpBottleMsg_13_27(){}
	public static int getCode(){return 3355;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.restNum = proto_util.readUInt(msdata);
	}
}
//skill_change_other_mp
//同步其他人的蓝数量
public class SkillChangeOtherMpMsg_13_19
{
	
	public ulong rid;
	/// <summary>
	/// op is one byte read between rid and mp.
	/// </summary>
	public byte op;
	/// <summary>
	/// A ushort, so the synced value ranges 0 to 65535.
	/// </summary>
	public ushort mp;
	
	public SkillChangeOtherMpMsg_13_19(){}
	public static int getCode(){return 3347;}
	public void read (MemoryStream msdata){
		
		this.rid = proto_util.readULong(msdata);
		this.op = proto_util.readUByte(msdata);
		this.mp = proto_util.readUShort(msdata);
	}
}
//skill_damage
//玩家技能伤害返回
public class SkillDamageMsg_13_2
{
	
	/// <summary>
	/// seq is a byte, so it holds 0 to 255.
	/// </summary>
	public byte seq;
	public uint skillId;
	public byte type;
	public ulong actId;
	public List<PCustomDataType.PDamage> damage = new List<PCustomDataType.PDamage>();
	
	public SkillDamageMsg_13_2(){}
	public static int getCode(){return 3330;}
	/// <summary>
	/// Reads four header fields, then the damage list; the list is read last, so anything appended
	/// to this message must go after it.
	/// </summary>
	public void read (MemoryStream msdata){
		
		this.seq = proto_util.readUByte(msdata);
		this.skillId = proto_util.readUInt(msdata);
		this.type = proto_util.readUByte(msdata);
		this.actId = proto_util.readULong(msdata);
		PCustomDataType.PDamage.readLoop(msdata,damage);
	}
}
//skill_damage_sync
//技能伤害
public class SkillDamageSyncMsg_13_12
{
	
	public List<PCustomDataType.PDamage> damage = new List<PCustomDataType.PDamage>();
	
	public SkillDamageSyncMsg_13_12(){}
	/// <summary>
	/// Shares 3340 with SkillHurtMsg_13_12, whose read consumes nothing.
	/// </summary>
	public static int getCode(){return 3340;}
	public void read (MemoryStream msdata){
		
		// Only the PDamage list, the same list that closes SkillDamageMsg_13_2, with no header in
		// front.
		PCustomDataType.PDamage.readLoop(msdata,damage);
	}
}
//skill_drop_hp
//按血量损失百分比减蓝
public class SkillDropHpMsg_13_13
{
	
	/// <summary>
	/// roleId and actorId are both ulong, and petId and actorPet are both uint, so swapped reads
	/// would still type-check.
	/// </summary>
	public ulong roleId;
	public byte type;
	public uint petId;
	public uint dropHp;
	public byte actorType;
	public ulong actorId;
	public uint actorPet;
	
	public SkillDropHpMsg_13_13(){}
	public static int getCode(){return 3341;}
	public void read (MemoryStream msdata){
		
		// Wire order is roleId, type, petId, then dropHp, then the three actor fields.
		this.roleId = proto_util.readULong(msdata);
		this.type = proto_util.readUByte(msdata);
		this.petId = proto_util.readUInt(msdata);
		this.dropHp = proto_util.readUInt(msdata);
		this.actorType = proto_util.readUByte(msdata);
		this.actorId = proto_util.readULong(msdata);
		this.actorPet = proto_util.readUInt(msdata);
	}
}
//skill_hurt
//自己掉血
public class SkillHurtMsg_13_12
{
	
	
	public SkillHurtMsg_13_12(){}
	public static int getCode(){return 3340;}
	/// <summary>
	/// The body is empty: the message carries no payload and msdata is left where it was.
	/// </summary>
	public void read (MemoryStream msdata){
		
	}
}
//skill_info
//玩家技能信息
public class SkillInfoMsg_13_4
{
	
	public uint restPoint;
	public List<uint> skillids = new List<uint>();
	
	public SkillInfoMsg_13_4(){}
	public static int getCode(){return 3332;}
	public void read (MemoryStream msdata){
		
		// The list is read before restPoint even though restPoint is declared first.
		proto_util.readLoopUInt(msdata,skillids);
		this.restPoint = proto_util.readUInt(msdata);
	}
}
//skill_mon_use
//怪物技能使用
public class SkillMonUseMsg_13_9
{
	
	public uint id;
	public uint skillId;
	/// <summary>
	/// Positions are ushort, so each coordinate ranges 0 to 65535.
	/// </summary>
	public ushort x;
	public ushort y;
	public ushort targetX;
	public ushort targetY;
	
	public SkillMonUseMsg_13_9(){}
	public static int getCode(){return 3337;}
	public void read (MemoryStream msdata){
		
		// id here is a uint, while SkillSyncMpMsg_13_18 and SkillUseSyncMsg_13_11 read their id as
		// a ulong.
		this.id = proto_util.readUInt(msdata);
		this.skillId = proto_util.readUInt(msdata);
		this.x = proto_util.readUShort(msdata);
		this.y = proto_util.readUShort(msdata);
		this.targetX = proto_util.readUShort(msdata);
		this.targetY = proto_util.readUShort(msdata);
	}
}
//skill_mon_work
//怪物技能攻击
public class SkillMonWorkMsg_13_10
{
	
	public byte seq;
	public uint skillId;
	/// <summary>
	/// dir is a single byte, 0 to 255.
	/// </summary>
	public byte dir;
	public List<PCustomDataType.PTarget> target = new List<PCustomDataType.PTarget>();
	
	public SkillMonWorkMsg_13_10(){}
	public static int getCode(){return 3338;}
	public void read (MemoryStream msdata){
		
		this.seq = proto_util.readUByte(msdata);
		this.skillId = proto_util.readUInt(msdata);
		this.dir = proto_util.readUByte(msdata);
		// The target list closes the message, after seq, skillId and dir.
		PCustomDataType.PTarget.readLoop(msdata,target);
	}
}
//skill_mp_bottle_info
//HP药剂剩余数量通知
public class SkillMpBottleInfoMsg_13_25
{
	
	public uint num;
	
	public SkillMpBottleInfoMsg_13_25(){}
	public static int getCode(){return 3353;}
	public void read (MemoryStream msdata){
		
		this.num = proto_util.readUInt(msdata);
	}
}
//skill_pet_buff
//宠物打下buff
public class SkillPetBuffMsg_13_14
{
	
	public ulong rid;
	public uint petId;
	public uint buffId;
	/// <summary>
	/// level is a ushort, read between buffId and actorType.
	/// </summary>
	public ushort level;
	public byte actorType;
	public ulong actorId;
	public uint actorPet;
	
	public SkillPetBuffMsg_13_14(){}
	public static int getCode(){return 3342;}
	public void read (MemoryStream msdata){
		
		// Same actor-triple tail as SkillDropHpMsg_13_13, preceded by buffId and level instead of
		// a drop value.
		this.rid = proto_util.readULong(msdata);
		this.petId = proto_util.readUInt(msdata);
		this.buffId = proto_util.readUInt(msdata);
		this.level = proto_util.readUShort(msdata);
		this.actorType = proto_util.readUByte(msdata);
		this.actorId = proto_util.readULong(msdata);
		this.actorPet = proto_util.readUInt(msdata);
	}
}
//skill_point
//同步剩余的升级点
public class SkillPointMsg_13_3
{
	
	public uint restPoint;
	
	public SkillPointMsg_13_3(){}
	public static int getCode(){return 3331;}
	public void read (MemoryStream msdata){
		
		this.restPoint = proto_util.readUInt(msdata);
	}
}
//skill_remove_shield
//移除护盾
public class SkillRemoveShieldMsg_13_17
{
	
	
	public SkillRemoveShieldMsg_13_17(){}
	public static int getCode(){return 3345;}
	/// <summary>
	/// Nothing is read; receiving the code is the whole message.
	/// </summary>
	public void read (MemoryStream msdata){
		
	}
}
//skill_reset
//重置技能点返回
public class SkillResetMsg_13_7
{
	
	public ushort code;
	public List<uint> skillids = new List<uint>();
	
	public SkillResetMsg_13_7(){}
	public static int getCode(){return 3335;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		// Same ushort code then uint list layout as SkillAllStudyMsg_13_6.
		proto_util.readLoopUInt(msdata,skillids);
	}
}
//skill_sync_mp
//通知蓝量
public class SkillSyncMpMsg_13_18
{
	
	public ulong id;
	public ushort mp;
	
	public SkillSyncMpMsg_13_18(){}
	public static int getCode(){return 3346;}
	public void read (MemoryStream msdata){
		
		this.id = proto_util.readULong(msdata);
		// mp is a ushort read after the 64-bit id, matching the mp field in
		// SkillChangeOtherMpMsg_13_19 minus its op byte.
		this.mp = proto_util.readUShort(msdata);
	}
}
//skill_use_mp_bottle
//使用HP药剂返回
public class SkillUseMpBottleMsg_13_26
{
	
	public ushort code;
	public uint restNum;
	
	public SkillUseMpBottleMsg_13_26(){}
	public static int getCode(){return 3354;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.restNum = proto_util.readUInt(msdata);
	}
}
//skill_use
//使用技能返回
public class SkillUseMsg_13_0
{
	
	public ushort code;
	
	public SkillUseMsg_13_0(){}
	public static int getCode(){return 3328;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//skill_use_sync
//通知使用技能
public class SkillUseSyncMsg_13_11
{
	
	public ulong id;
	public byte type;
	public uint petId;
	public uint skillId;
	public ushort x;
	public ushort y;
	/// <summary>
	/// angle sits between the start position and the target position.
	/// </summary>
	public ushort angle;
	public ushort targetX;
	public ushort targetY;
	
	public SkillUseSyncMsg_13_11(){}
	public static int getCode(){return 3339;}
	public void read (MemoryStream msdata){
		
		// Nine fields in a fixed order: id, type, petId, skillId, x, y, angle, targetX, targetY.
		this.id = proto_util.readULong(msdata);
		this.type = proto_util.readUByte(msdata);
		this.petId = proto_util.readUInt(msdata);
		this.skillId = proto_util.readUInt(msdata);
		this.x = proto_util.readUShort(msdata);
		this.y = proto_util.readUShort(msdata);
		this.angle = proto_util.readUShort(msdata);
		this.targetX = proto_util.readUShort(msdata);
		this.targetY = proto_util.readUShort(msdata);
	}
}
//skill_warn
//技能预警
public class SkillWarnMsg_13_8
{
	
	public byte type;
	public ulong actId;
	public uint skillId;
	
	public SkillWarnMsg_13_8(){}
	public static int getCode(){return 3336;}
	public void read (MemoryStream msdata){
		
		// type, actId, skillId, the same byte-then-ulong pair SkillDamageMsg_13_2 carries as type
		// and actId.
		this.type = proto_util.readUByte(msdata);
		this.actId = proto_util.readULong(msdata);
		this.skillId = proto_util.readUInt(msdata);
	}
}
//skill_work
//玩家技能攻击返回
public class SkillWorkMsg_13_1
{
	
	public ushort code;
	
	public SkillWorkMsg_13_1(){}
	public static int getCode(){return 3329;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//smelt_active_equip
//激活装备
public class SmeltActiveEquipMsg_14_9
{
	
	public ushort code;
	
	public SmeltActiveEquipMsg_14_9(){}
	public static int getCode(){return 3593;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//smelt_call_mark
//刷新装备印记
public class SmeltCallMarkMsg_14_14
{
	
	public ushort code;
	public uint id;
	public ushort markId;
	/// <summary>
	/// remainTime and price are ushorts, each 0 to 65535.
	/// </summary>
	public ushort remainTime;
	public ushort price;
	
	public SmeltCallMarkMsg_14_14(){}
	public static int getCode(){return 3598;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
		this.markId = proto_util.readUShort(msdata);
		this.remainTime = proto_util.readUShort(msdata);
		this.price = proto_util.readUShort(msdata);
	}
}
//smelt_call_mark_ten
//刷新装备印记十次
public class SmeltCallMarkTenMsg_14_30
{
	
	public ushort code;
	public uint id;
	public ushort markId;
	public ushort remainTime;
	public ushort price;
	/// <summary>
	/// The first five fields match SmeltCallMarkMsg_14_14 in type and order; time and markSoul are
	/// appended after them.
	/// </summary>
	public byte time;
	public uint markSoul;
	
	public SmeltCallMarkTenMsg_14_30(){}
	public static int getCode(){return 3614;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
		this.markId = proto_util.readUShort(msdata);
		this.remainTime = proto_util.readUShort(msdata);
		this.price = proto_util.readUShort(msdata);
		this.time = proto_util.readUByte(msdata);
		this.markSoul = proto_util.readUInt(msdata);
	}
}
//smelt_color
//染色
public class SmeltColorMsg_14_7
{
	
	public ushort code;
	public uint id;
	
	public SmeltColorMsg_14_7(){}
	public static int getCode(){return 3591;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_destroy
//还魂返回
public class SmeltDestroyMsg_14_5
{
	
	public ushort code;
	
	public SmeltDestroyMsg_14_5(){}
	public static int getCode(){return 3589;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//smelt_gem_upgrade
//一键宝石升级返回
public class SmeltGemUpgradeMsg_14_23
{
	
	public ushort code;
	public uint id;
	
	public SmeltGemUpgradeMsg_14_23(){}
	public static int getCode(){return 3607;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_get_equip_rate
//获取装备升级成功率
public class SmeltGetEquipRateMsg_14_2
{
	
	public ushort code;
	public uint id;
	/// <summary>
	/// rate is a byte, 0 to 255, read after code and id.
	/// </summary>
	public byte rate;
	
	public SmeltGetEquipRateMsg_14_2(){}
	public static int getCode(){return 3586;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
		this.rate = proto_util.readUByte(msdata);
	}
}
//smelt_inherit
//升级传承
public class SmeltInheritMsg_14_4
{
	
	public ushort code;
	
	public SmeltInheritMsg_14_4(){}
	public static int getCode(){return 3588;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//smelt_inlay_mark
//印记镶嵌
public class SmeltInlayMarkMsg_14_16
{
	
	public ushort code;
	public uint id;
	
	public SmeltInlayMarkMsg_14_16(){}
	public static int getCode(){return 3600;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_inlay
//宝石
public class SmeltInlayMsg_14_21
{
	
	public ushort code;
	public uint id;
	
	public SmeltInlayMsg_14_21(){}
	public static int getCode(){return 3605;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_inlay
//宝石镶嵌
public class SmeltInlayMsg_14_3
{
	
	public ushort code;
	public uint id;
	
	public SmeltInlayMsg_14_3(){}
	public static int getCode(){return 3587;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_marks
//通知装备印记
public class SmeltMarksMsg_14_13
{
	
	public ushort remainTime;
	public ushort price;
	/// <summary>
	/// The marks list follows remainTime and price; this notice carries no code field.
	/// </summary>
	public List<PCustomDataType.PEquipMark> marks = new List<PCustomDataType.PEquipMark>();
	
	public SmeltMarksMsg_14_13(){}
	public static int getCode(){return 3597;}
	public void read (MemoryStream msdata){
		
		this.remainTime = proto_util.readUShort(msdata);
		this.price = proto_util.readUShort(msdata);
		PCustomDataType.PEquipMark.readLoop(msdata,marks);
	}
}
//smelt_one_key_gem
//一键装备宝石返回
public class SmeltOneKeyGemMsg_14_24
{
	
	public ushort code;
	public uint id;
	/// <summary>
	/// opt is a trailing byte; otherwise the layout equals SmeltOneKeyInlayMsg_14_24, which returns
	/// the same 3608.
	/// </summary>
	public byte opt;
	
	public SmeltOneKeyGemMsg_14_24(){}
	public static int getCode(){return 3608;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
		this.opt = proto_util.readUByte(msdata);
	}
}
//smelt_one_key_inlay
//一键装备宝石返回
public class SmeltOneKeyInlayMsg_14_24
{
	
	public ushort code;
	public uint id;
	
	public SmeltOneKeyInlayMsg_14_24(){}
	public static int getCode(){return 3608;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_open_hole
//装备开孔
public class SmeltOpenHoleMsg_14_5
{
	
	public ushort code;
	/// <summary>
	/// holeBum follows code; 3589 is also returned by SmeltDestroyMsg_14_5 and
	/// SmeltStoneHechengMsg_14_5, whose layouts differ.
	/// </summary>
	public uint holeBum;
	
	public SmeltOpenHoleMsg_14_5(){}
	public static int getCode(){return 3589;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.holeBum = proto_util.readUInt(msdata);
	}
}
//smelt_polish_attrs
//进阶洗练
public class SmeltPolishAttrsMsg_14_10
{
	
	public List<PCustomDataType.PEquipAttrs> attrs = new List<PCustomDataType.PEquipAttrs>();
	
	public SmeltPolishAttrsMsg_14_10(){}
	public static int getCode(){return 3594;}
	public void read (MemoryStream msdata){
		
		// Only the PEquipAttrs list is read, with no code in front.
		PCustomDataType.PEquipAttrs.readLoop(msdata,attrs);
	}
}
//smelt_polish
//洗练
public class SmeltPolishMsg_14_11
{
	
	public ushort code;
	public uint id;
	public List<uint> attrs = new List<uint>();
	
	public SmeltPolishMsg_14_11(){}
	public static int getCode(){return 3595;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
		// The uint list comes after code and id.
		proto_util.readLoopUInt(msdata,attrs);
	}
}
//smelt_recycle_mark
//回收装备印记
public class SmeltRecycleMarkMsg_14_15
{
	
	public ushort code;
	public uint id;
	
	public SmeltRecycleMarkMsg_14_15(){}
	public static int getCode(){return 3599;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_refine_add_rate
//装备炼制成功率
public class SmeltRefineAddRateMsg_14_35
{
	
	public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
	
	public SmeltRefineAddRateMsg_14_35(){}
	public static int getCode(){return 3619;}
	public void read (MemoryStream msdata){
		
		// The body is a single PKeyValue list.
		PCustomDataType.PKeyValue.readLoop(msdata,list);
	}
}
//smelt_refine
//装备炼制
public class SmeltRefineMsg_14_3
{
	
	public ushort code;
	/// <summary>
	/// pos, refineStar and state are bytes, 0 to 255, read in that order before the uint addRate.
	/// </summary>
	public byte pos;
	public byte refineStar;
	public byte state;
	public uint addRate;
	
	public SmeltRefineMsg_14_3(){}
	/// <summary>
	/// Shares 3587 with SmeltInlayMsg_14_3, which reads only code and id.
	/// </summary>
	public static int getCode(){return 3587;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.pos = proto_util.readUByte(msdata);
		this.refineStar = proto_util.readUByte(msdata);
		this.state = proto_util.readUByte(msdata);
		this.addRate = proto_util.readUInt(msdata);
	}
}
//smelt_remove
//宝石拆卸
public class SmeltRemoveMsg_14_22
{
	
	public ushort code;
	public uint id;
	
	public SmeltRemoveMsg_14_22(){}
	public static int getCode(){return 3606;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_save_polish
//保存洗练信息
public class SmeltSavePolishMsg_14_12
{
	
	public ushort code;
	public uint id;
	
	public SmeltSavePolishMsg_14_12(){}
	public static int getCode(){return 3596;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_soul
//通知伙伴魂值
public class SmeltSoulMsg_14_18
{
	
	public uint soul;
	
	public SmeltSoulMsg_14_18(){}
	public static int getCode(){return 3602;}
	public void read (MemoryStream msdata){
		
		this.soul = proto_util.readUInt(msdata);
	}
}
//smelt_stone_hecheng
//宝石合成
public class SmeltStoneHechengMsg_14_5
{
	
	public ushort code;
	public uint id;
	
	public SmeltStoneHechengMsg_14_5(){}
	public static int getCode(){return 3589;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_stren
//装备强化返回
public class SmeltStrenMsg_14_1
{
	
	public ushort code;
	public uint id;
	/// <summary>
	/// result comes from readBool, between id and stren.
	/// </summary>
	public bool result;
	public byte stren;
	
	public SmeltStrenMsg_14_1(){}
	public static int getCode(){return 3585;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
		this.result = proto_util.readBool(msdata);
		this.stren = proto_util.readUByte(msdata);
	}
}
//smelt_up
//装备进阶返回
public class SmeltUpMsg_14_2
{
	
	public ushort code;
	public uint id;
	
	public SmeltUpMsg_14_2(){}
	/// <summary>
	/// Shares 3586 with SmeltGetEquipRateMsg_14_2, which reads the same code and id and then a rate
	/// byte.
	/// </summary>
	public static int getCode(){return 3586;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_upgrade_mark
//印记升级
public class SmeltUpgradeMarkMsg_14_17
{
	
	public ushort code;
	
	public SmeltUpgradeMarkMsg_14_17(){}
	public static int getCode(){return 3601;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
	}
}
//smelt_upgrade
//升级表
public class SmeltUpgradeMsg_14_6
{
	
	public ushort code;
	public uint id;
	
	public SmeltUpgradeMsg_14_6(){}
	public static int getCode(){return 3590;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		this.id = proto_util.readUInt(msdata);
	}
}
//smelt_upgrade_star
//升星
public class SmeltUpgradeStarMsg_14_8
{
	
	public ushort code;
	public uint id;
	
	public SmeltUpgradeStarMsg_14_8(){}
	public static int getCode(){return 3592;}
	public void read (MemoryStream msdata){
		
		this.code = proto_util.readUShort(msdata);
		// Ends with the uint id after code, the same two-field layout used by most forging replies
		// here.
		this.id = proto_util.readUInt(msdata);
	}
}
}
