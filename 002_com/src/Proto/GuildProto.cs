/*
 * Decodes server messages for the guild feature. Each class pairs a static getCode value with a
 * read method that fills its public fields from a MemoryStream, in declaration order, through
 * proto_util readers. Nested records and repeated records are handed to PCustomDataType types.
 * Those types either get an instance read on an object built at construction or a static readLoop
 * that fills a list built at construction. Every getCode value here equals 31 * 256 plus the last
 * number of the class name: for example, 7947 = 7936 + 11. The classes share no state with one
 * another.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	//	审批列表返回
	public class GuildApproveListMsg_31_11
	{
		public ushort code;
		/// <summary>
		/// Created at construction, so readLoop is never handed a null list.
		/// </summary>
		public List<PCustomDataType.PGuildApplyMember> list = new List<PCustomDataType.PGuildApplyMember>();
	
		public static int getCode()
		{
			return 7947;
		}
		
		/// <summary>
		/// The ushort code comes first and the applicant records follow it.
		/// PGuildApplyMember.readLoop starts wherever readUShort left the stream, so these two
		/// calls must keep this order to match the incoming bytes.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PGuildApplyMember.readLoop(msdata, list);
		}
	}
	//	审批列表返回
	public class GuildApproveListMsg_31_12
	{
		public ushort code;
		public List<PCustomDataType.PGuildApplyMember> list = new List<PCustomDataType.PGuildApplyMember>();
	
		public static int getCode()
		{
			return 7948;
		}
		
		/// <summary>
		/// Same layout as GuildApproveListMsg_31_11: a ushort code, then the applicant records.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PGuildApplyMember.readLoop(msdata, list);
		}
	}

	public class GuildApproveMsg_31_11
	{
		public ushort code;
		public uint guildId;
	
		public static int getCode()
		{
			return 7947;
		}
		
		/// <summary>
		/// Reads a ushort code followed by a uint guildId. Swapping the two calls would split the
		/// bytes across the wrong fields and read values of the wrong width.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			guildId = proto_util.readUInt(msdata);
		}
	}

	public class GuildApproveMsg_31_12
	{
		public ushort code;
	
		public static int getCode()
		{
			return 7948;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
	
	public class GuildBasicInfoMsg_31_6
	{
		public ushort code;
		public byte worshipTime;
		public byte maxWorshipTime;
		public uint worshipedTime;
		public uint worshipReward;
		public uint activeValue;
		public uint maxActiveValue;
		public ushort devoteVigour;
		public ushort maxDevoteVigour;
		public uint exp;
		public ushort devoteExp;
		public ushort maxDevoteExp;
		/// <summary>
		/// Built at construction because read fills it in place through info.read instead of
		/// assigning a new object.
		/// </summary>
		public PCustomDataType.PGuildBase info = new PCustomDataType.PGuildBase();
	
		public static int getCode()
		{
			return 7942;
		}
		
		/// <summary>
		/// A ushort code and eleven more scalars of mixed width (bytes, uints and ushorts) are read
		/// in declaration order. Changing one width, say reading devoteVigour with readUInt, would
		/// shift every later field, including everything info.read sees.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			worshipTime = proto_util.readUByte(msdata);
			maxWorshipTime = proto_util.readUByte(msdata);
			worshipedTime = proto_util.readUInt(msdata);
			worshipReward = proto_util.readUInt(msdata);
			activeValue = proto_util.readUInt(msdata);
			maxActiveValue = proto_util.readUInt(msdata);
			devoteVigour = proto_util.readUShort(msdata);
			maxDevoteVigour = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			devoteExp = proto_util.readUShort(msdata);
			maxDevoteExp = proto_util.readUShort(msdata);
			// Continues from the position left after maxDevoteExp, so the nested guild record is
			// decoded from the bytes after all the scalars.
			info.read(msdata);
		}
	}
	//	boss战终结
	public class GuildBossEndTypeMsg_31_32
	{
		public byte type;
	
		public static int getCode()
		{
			return 7968;
		}
		
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
		}
	}
	
	public class GuildBossInfoMsg_31_27
	{
		public byte seqId;
		public byte isOpen;
		public byte peopleNum;
		public byte roomFull;
		public byte enterTimes;
		public byte totalEnterTimes;
		public uint bossHp;
		public uint bossHpFull;
	
		public static int getCode()
		{
			return 7963;
		}
		
		/// <summary>
		/// Six single-byte fields are read before the two uint hit-point values. isOpen and
		/// roomFull are read as raw bytes rather than through readBool, so callers compare them as
		/// numbers.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			seqId = proto_util.readUByte(msdata);
			isOpen = proto_util.readUByte(msdata);
			peopleNum = proto_util.readUByte(msdata);
			roomFull = proto_util.readUByte(msdata);
			enterTimes = proto_util.readUByte(msdata);
			totalEnterTimes = proto_util.readUByte(msdata);
			bossHp = proto_util.readUInt(msdata);
			bossHpFull = proto_util.readUInt(msdata);
		}
	}
	//	boss战环数以及分钟
	public class GuildBossLoopAndTimeMsg_31_33
	{
		public uint loop;
		public uint restTime;
	
		public static int getCode()
		{
			return 7969;
		}
		
		/// <summary>
		/// Carries no code field. Both values are uints read back to back.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			loop = proto_util.readUInt(msdata);
			restTime = proto_util.readUInt(msdata);
		}
	}
	//	打开boss战
	public class GuildBossOpenMsg_31_29
	{
		public ushort code;
		public byte seqId;
	
		public static int getCode()
		{
			return 7965;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			seqId = proto_util.readUByte(msdata);
		}
	}
	//	boss战排名结果
	public class GuildBossRankInfoMsg_31_28
	{
		public byte seqId;
		public List<PCustomDataType.PGuildBossRank> rankList = new List<PCustomDataType.PGuildBossRank>();
	
		public static int getCode()
		{
			return 7964;
		}
		
		public void read(MemoryStream msdata)
		{
			// The byte seqId is read first, then PGuildBossRank.readLoop fills rankList from the
			// following bytes.
			seqId = proto_util.readUByte(msdata);
			PCustomDataType.PGuildBossRank.readLoop(msdata, rankList);
		}
	}
	//	boss战结算
	public class GuildBossRewardMsg_31_31
	{
		public ushort restEnterTimes;
		public uint myDamge;
		public uint goldReward;
	
		public static int getCode()
		{
			return 7967;
		}
		
		public void read(MemoryStream msdata)
		{
			// restEnterTimes is read as a ushort here, while the enter counts in
			// GuildBossInfoMsg_31_27 are single bytes.
			restEnterTimes = proto_util.readUShort(msdata);
			myDamge = proto_util.readUInt(msdata);
			goldReward = proto_util.readUInt(msdata);
		}
	}
	//	主动撤离结果
	public class GuildCallOffRentMsg_31_24
	{
		public uint code;
		public uint id;
		public uint reward;
	
		public static int getCode()
		{
			return 7960;
		}
		
		/// <summary>
		/// code is read with readUInt, not the readUShort most replies in this file use. Reading it
		/// with the narrower reader would misalign id and reward.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			reward = proto_util.readUInt(msdata);
		}
	}

	public class GuildChangeInfoMsg_31_16
	{
		public uint guildId;
		public string guildName = string.Empty;
	
		public static int getCode()
		{
			return 7952;
		}
		
		/// <summary>
		/// guildName starts as string.Empty, so it is non-null even before read runs. readString
		/// takes it from the bytes after the uint id.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			guildId = proto_util.readUInt(msdata);
			guildName = proto_util.readString(msdata);
		}
	}

	public class GuildContributionMsg_31_30
	{
		public uint contribution;
	
		public static int getCode()
		{
			return 7966;
		}
		
		public void read(MemoryStream msdata)
		{
			contribution = proto_util.readUInt(msdata);
		}
	}
	//	创建结果
	public class GuildCreateMsg_31_1
	{
		public ushort code;
		public uint guildId;
	
		public static int getCode()
		{
			return 7937;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			guildId = proto_util.readUInt(msdata);
		}
	}
	//	转让结果
	public class GuildDealMsg_31_3
	{
		public ushort code;
	
		public static int getCode()
		{
			return 7939;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class GuildDevotionInfoMsg_31_38
	{
		public uint devotion;
	
		public static int getCode()
		{
			return 7974;
		}
		
		public void read(MemoryStream msdata)
		{
			devotion = proto_util.readUInt(msdata);
		}
	}
	//	解散结果
	public class GuildDisbandMsg_31_2
	{
		public ushort code;
		public uint guildId;
	
		public static int getCode()
		{
			return 7938;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			guildId = proto_util.readUInt(msdata);
		}
	}
	//	领取礼包
	public class GuildGetGiftMsg_31_46
	{
		public ushort code;
		public byte count;
		public List<PCustomDataType.PKeyValue> gift = new List<PCustomDataType.PKeyValue>();
	
		public static int getCode()
		{
			return 7982;
		}
		
		/// <summary>
		/// A byte count sits between the code and the gift list. The key-value pairs are read last
		/// by PKeyValue.readLoop.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			count = proto_util.readUByte(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, gift);
		}
	}
	//	领取个人公会膜拜奖励
	public class GuildGetWorshipRewardMsg_31_22
	{
		public uint code;
	
		public static int getCode()
		{
			return 7958;
		}
		
		/// <summary>
		/// Like the rent and search-by-id replies, this code is read as a uint.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUInt(msdata);
		}
	}

	public class GuildGiftInfoMsg_31_45
	{
		public bool canGet;
		public byte count;
		public byte countMax;
	
		public static int getCode()
		{
			return 7981;
		}
		
		public void read(MemoryStream msdata)
		{
			// canGet is the only field in this file read through readBool. count and countMax
			// follow as single bytes.
			canGet = proto_util.readBool(msdata);
			count = proto_util.readUByte(msdata);
			countMax = proto_util.readUByte(msdata);
		}
	}
	//	审批返回
	public class GuildHandleApproveMsg_31_13
	{
		public ushort code;
	
		public static int getCode()
		{
			return 7949;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
	//	公会技能学习
	public class GuildLearnSkillMsg_31_37
	{
		public ushort code;
		public uint skillId;
		public uint nextId;
	
		public static int getCode()
		{
			return 7973;
		}
		
		/// <summary>
		/// The ushort code is followed by two uint skill ids, read in the order skillId then
		/// nextId.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			skillId = proto_util.readUInt(msdata);
			nextId = proto_util.readUInt(msdata);
		}
	}
	//	推送
	public class GuildLogMsg_31_14
	{
		public List<PCustomDataType.PGuildLog> list = new List<PCustomDataType.PGuildLog>();
	
		public static int getCode()
		{
			return 7950;
		}
		
		/// <summary>
		/// The whole body is a list of log records with no code in front, unlike GuildLogMsg_31_15,
		/// which reads a ushort code first.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildLog.readLoop(msdata, list);
		}
	}
	//	请求返回
	public class GuildLogMsg_31_15
	{
		public ushort code;
		public List<PCustomDataType.PGuildLog> list = new List<PCustomDataType.PGuildLog>();
	
		public static int getCode()
		{
			return 7951;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PGuildLog.readLoop(msdata, list);
		}
	}
	//	公会邮件返回
	public class GuildMailMsg_31_41
	{
		public ushort code;
		public byte remainTime;
	
		public static int getCode()
		{
			return 7977;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// remainTime is a single byte after the code. GuildSendMailTimeMsg_31_42 carries that
			// same byte on its own.
			remainTime = proto_util.readUByte(msdata);
		}
	}
	//	有成员加入公会时推送
	public class GuildMemberJoinMsg_31_34
	{
		public List<PCustomDataType.PGuildMember> list = new List<PCustomDataType.PGuildMember>();
	
		public static int getCode()
		{
			return 7970;
		}
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildMember.readLoop(msdata, list);
		}
	}
	//	有成员离开公会时推送
	public class GuildMemberLeaveMsg_31_35
	{
		public List<ulong> list = new List<ulong>();
	
		public static int getCode()
		{
			return 7971;
		}
		
		/// <summary>
		/// Leaving members arrive as plain ulong values filled by proto_util.readLoopULong, not as
		/// a PCustomDataType record list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			proto_util.readLoopULong(msdata, list);
		}
	}
	//	列表返回
	public class GuildMemberListMsg_31_7
	{
		public ushort code;
		public uint guildId;
		public List<PCustomDataType.PGuildMember> list = new List<PCustomDataType.PGuildMember>();
	
		public static int getCode()
		{
			return 7943;
		}
		
		/// <summary>
		/// Reads code, then guildId, then the member records. The list is read last, starting where
		/// readUInt stopped.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			guildId = proto_util.readUInt(msdata);
			PCustomDataType.PGuildMember.readLoop(msdata, list);
		}
	}
	//	修改公告返回
	public class GuildModifyAnnouncementMsg_31_5
	{
		public ushort code;
	
		public static int getCode()
		{
			return 7941;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
	//	一键申请
	public class GuildOneKeyApplyMsg_31_44
	{
		public ushort code;
		public List<uint> appliedIds = new List<uint>();
	
		public static int getCode()
		{
			return 7980;
		}
		
		/// <summary>
		/// appliedIds is filled with plain uint values by proto_util.readLoopUInt after the code.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			proto_util.readLoopUInt(msdata, appliedIds);
		}
	}
	//	列表返回
	public class GuildOtherListMsg_31_8
	{
		public ushort code;
		public ushort sum;
		public List<PCustomDataType.PGuildBase> list = new List<PCustomDataType.PGuildBase>();
	
		public static int getCode()
		{
			return 7944;
		}
		
		/// <summary>
		/// sum is read as its own ushort before the list. Nothing in this code ties it to
		/// list.Count.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			sum = proto_util.readUShort(msdata);
			PCustomDataType.PGuildBase.readLoop(msdata, list);
		}
	}
	//	公会祈福信息
	public class GuildPrayInfoMsg_31_39
	{
		public byte prayTimes;
		public byte maxPrayTimes;
		public byte pos;
	
		public static int getCode()
		{
			return 7975;
		}
		
		/// <summary>
		/// Three single bytes with no leading code.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			prayTimes = proto_util.readUByte(msdata);
			maxPrayTimes = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
		}
	}
	//	公会祈福返回
	public class GuildPrayMsg_31_40
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();
	
		public static int getCode()
		{
			return 7976;
		}
		
		public void read(MemoryStream msdata)
		{
			// The reward goods follow the code as key-value records filled by PKeyValue.readLoop.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}
	}
	//	退出结果
	public class GuildQuitMsg_31_4
	{
		public ushort code;
		public uint guildId;
	
		public static int getCode()
		{
			return 7940;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			guildId = proto_util.readUInt(msdata);
		}
	}
	//	全部出租列表
	public class GuildRentListMsg_31_25
	{
		public List<PCustomDataType.PTrump> rentList = new List<PCustomDataType.PTrump>();
	
		public static int getCode()
		{
			return 7961;
		}
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTrump.readLoop(msdata, rentList);
		}
	}
	//	出租宝物给公会返回
	public class GuildRentTrumpMsg_31_23
	{
		public uint code;
		public uint id;
	
		public static int getCode()
		{
			return 7959;
		}
		
		/// <summary>
		/// code and id are both read as uints, so the body holds two values of the same width.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
	//	辞去职务返回
	public class GuildResignMsg_31_13
	{
		public ushort code;
	
		public static int getCode()
		{
			return 7949;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
	//	辞去职务返回
	public class GuildResignMsg_31_14
	{
		public ushort code;
	
		public static int getCode()
		{
			return 7950;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
	//	根据id搜索公会返回
	public class GuildSearchByIdMsg_31_20
	{
		public uint code;
		/// <summary>
		/// Built at construction and filled in place by guildInfo.read.
		/// </summary>
		public PCustomDataType.PGuildBase guildInfo = new PCustomDataType.PGuildBase();
	
		public static int getCode()
		{
			return 7956;
		}
		
		/// <summary>
		/// code uses readUInt here, while the name and owner searches read a ushort code. A single
		/// guild record follows it rather than a list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUInt(msdata);
			guildInfo.read(msdata);
		}
	}
	//	根据name搜索公会返回
	public class GuildSearchByNameMsg_31_9
	{
		public ushort code;
		public List<PCustomDataType.PGuildBase> list = new List<PCustomDataType.PGuildBase>();
	
		public static int getCode()
		{
			return 7945;
		}
		
		public void read(MemoryStream msdata)
		{
			// Same layout as GuildSearchByOwenerMsg_31_10 and GuildOtherListMsg_31_8 minus sum: a
			// ushort code, then guild records.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PGuildBase.readLoop(msdata, list);
		}
	}
	//	根据会长name搜索公会返回
	public class GuildSearchByOwenerMsg_31_10
	{
		public ushort code;
		public List<PCustomDataType.PGuildBase> list = new List<PCustomDataType.PGuildBase>();
	
		public static int getCode()
		{
			return 7946;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PGuildBase.readLoop(msdata, list);
		}
	}
	//	自己出租的列表
	public class GuildSelfRentListMsg_31_26
	{
		public List<PCustomDataType.PTrump> rentList = new List<PCustomDataType.PTrump>();
	
		public static int getCode()
		{
			return 7962;
		}
		
		/// <summary>
		/// Same layout as GuildRentListMsg_31_25: only a PTrump record list with no code.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTrump.readLoop(msdata, rentList);
		}
	}

	public class GuildSendMailTimeMsg_31_42
	{
		public byte remainTime;
	
		public static int getCode()
		{
			return 7978;
		}
		
		public void read(MemoryStream msdata)
		{
			remainTime = proto_util.readUByte(msdata);
		}
	}
	//	修改设置返回
	public class GuildSettingMsg_31_17
	{
		public static int getCode()
		{
			return 7953;
		}
		
		/// <summary>
		/// The body is empty, so this message consumes nothing from msdata and the class has no
		/// fields to fill.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}

	public class GuildShakeInfoMsg_31_47
	{
		public byte count;
		public byte max;
		public byte luckyNo;
	
		public static int getCode()
		{
			return 7983;
		}
		
		/// <summary>
		/// Three single bytes read as count, max, then luckyNo.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			count = proto_util.readUByte(msdata);
			max = proto_util.readUByte(msdata);
			luckyNo = proto_util.readUByte(msdata);
		}
	}
	//	摇骰
	public class GuildShakeMsg_31_48
	{
		public ushort code;
		public byte count;
		public byte roll;
		public uint gold;
		public List<PCustomDataType.PKeyValue> gift = new List<PCustomDataType.PKeyValue>();
	
		public static int getCode()
		{
			return 7984;
		}
		
		/// <summary>
		/// Reads code, count, roll and gold before the reward list. gold is a uint, while count and
		/// roll are single bytes.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			count = proto_util.readUByte(msdata);
			roll = proto_util.readUByte(msdata);
			gold = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, gift);
		}
	}

}
