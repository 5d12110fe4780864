/*
 * Decodes dungeon server messages, one class per message. Each class has a static getCode that
 * returns its numeric id, and a read that takes its public fields from a shared MemoryStream in
 * the order the calls are written. Scalars come from proto_util readers; nested records and lists
 * come from the PCustomDataType read or readLoop helpers. Each read starts at the stream's current
 * position and only consumes its own fields, so that position must be at the payload start and the
 * read order must match the sender exactly. Several classes return the same id, so an id does not
 * always pick out one layout.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Reads a ushort status code and then a uint city id. Its id 2067 equals 8*256+19, the same
	/// pair as the class suffix, and every id in this file follows that rule.
	/// </summary>
	public class DungeonActivateCityMsg_8_19
	{
		public ushort code;
		public uint cityid;

		public DungeonActivateCityMsg_8_19()
		{
		}

		public static int getCode()
		{
			return 2067;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			cityid = proto_util.readUInt(msdata);
		}

	}

	public class DungeonAllstarsInfoMsg_8_28
	{
		/// <summary>
		/// This list is created empty when the object is built, so it is never null before read
		/// runs; PAllstarInfo.readLoop supplies its contents, and the message carries no status
		/// code.
		/// </summary>
		public System.Collections.Generic.List<PCustomDataType.PAllstarInfo> info = new System.Collections.Generic.List<PCustomDataType.PAllstarInfo>();

		public DungeonAllstarsInfoMsg_8_28()
		{
		}

		public static int getCode()
		{
			return 2076;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PAllstarInfo.readLoop(msdata, info);
		}

	}

	/// <summary>
	/// Shares id 2062 with DungeonGoldTreeAddGoldMsg_8_14 and DungeonSilverTreeAddSilverMsg_8_14.
	/// Those two read two uints where this one reads a ushort and a uint, so the id alone cannot
	/// tell the three layouts apart.
	/// </summary>
	public class DungeonAttackMsg_8_14
	{
		public ushort code;
		public uint silver;

		public DungeonAttackMsg_8_14()
		{
		}

		public static int getCode()
		{
			return 2062;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			silver = proto_util.readUInt(msdata);
		}

	}

	/// <summary>
	/// Has no payload, so read consumes no bytes. It shares id 2055 with DungeonResumeMsg_8_7,
	/// whose read takes two ushorts.
	/// </summary>
	public class DungeonContinueMsg_8_7
	{
		public DungeonContinueMsg_8_7()
		{
		}

		public static int getCode()
		{
			return 2055;
		}

		public void read(MemoryStream msdata)
		{
		}

	}

	public class DungeonCountInfoMsg_8_13
	{
		public System.Collections.Generic.List<PCustomDataType.PDungeonCount> dungeonCount = new System.Collections.Generic.List<PCustomDataType.PDungeonCount>();

		public DungeonCountInfoMsg_8_13()
		{
		}

		public static int getCode()
		{
			return 2061;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is this one PDungeonCount list, with no status code before it.
			PCustomDataType.PDungeonCount.readLoop(msdata, dungeonCount);
		}

	}

	public class DungeonDefendGuildEnterMsg_8_35
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PDefendTeammateAllInfo> list = new System.Collections.Generic.List<PCustomDataType.PDefendTeammateAllInfo>();

		public DungeonDefendGuildEnterMsg_8_35()
		{
		}

		public static int getCode()
		{
			return 2083;
		}

		public void read(MemoryStream msdata)
		{
			// The code is read before the list because the list reader starts wherever the stream
			// now stands; reading them the other way round would misplace both.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PDefendTeammateAllInfo.readLoop(msdata, list);
		}

	}

	public class DungeonDefendGuildInfoMsg_8_33
	{
		public byte useTimes;
		public byte totalTimes;

		public DungeonDefendGuildInfoMsg_8_33()
		{
		}

		public static int getCode()
		{
			return 2081;
		}

		public void read(MemoryStream msdata)
		{
			// Two single bytes in a row, useTimes first and then totalTimes, so each value lies
			// between 0 and 255.
			useTimes = proto_util.readUByte(msdata);
			totalTimes = proto_util.readUByte(msdata);
		}

	}

	public class DungeonDefendGuildTeammateListMsg_8_34
	{
		public ushort code;
		public byte page;
		public byte pageSum;
		public System.Collections.Generic.List<PCustomDataType.PDefendTeammate> list = new System.Collections.Generic.List<PCustomDataType.PDefendTeammate>();

		public DungeonDefendGuildTeammateListMsg_8_34()
		{
		}

		public static int getCode()
		{
			return 2082;
		}

		public void read(MemoryStream msdata)
		{
			// A paged reply: the code, then page and pageSum as single bytes (each 0–255), then
			// the PDefendTeammate list, which is read last.
			code = proto_util.readUShort(msdata);
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			PCustomDataType.PDefendTeammate.readLoop(msdata, list);
		}

	}

	public class DungeonEnergyInfoMsg_8_40
	{
		public ushort energy;

		public DungeonEnergyInfoMsg_8_40()
		{
		}

		public static int getCode()
		{
			return 2088;
		}

		public void read(MemoryStream msdata)
		{
			// The only field is one ushort.
			energy = proto_util.readUShort(msdata);
		}

	}

	public class DungeonExplorationMsg_8_30
	{
		public byte enterCounter;
		public uint price;
		public ushort coolTime;
		public System.Collections.Generic.List<byte> id = new System.Collections.Generic.List<byte>();

		public DungeonExplorationMsg_8_30()
		{
		}

		public static int getCode()
		{
			return 2078;
		}

		public void read(MemoryStream msdata)
		{
			enterCounter = proto_util.readUByte(msdata);
			price = proto_util.readUInt(msdata);
			coolTime = proto_util.readUShort(msdata);
			// readLoopUByte fills the byte list last, after the fixed enterCounter, price and
			// coolTime fields.
			proto_util.readLoopUByte(msdata, id);
		}

	}

	public class DungeonExtRewardFetchMsg_8_9
	{
		public ushort code;

		public DungeonExtRewardFetchMsg_8_9()
		{
		}

		public static int getCode()
		{
			return 2057;
		}

		public void read(MemoryStream msdata)
		{
			// The payload is only a ushort status code.
			code = proto_util.readUShort(msdata);
		}

	}

	public class DungeonGetAllstarsRewardMsg_8_26
	{
		public ushort code;
		public uint groupid;
		public byte type;

		public DungeonGetAllstarsRewardMsg_8_26()
		{
		}

		public static int getCode()
		{
			return 2074;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			groupid = proto_util.readUInt(msdata);
			// type is read last, as a single byte that follows the uint groupid.
			type = proto_util.readUByte(msdata);
		}

	}

	public class DungeonGetDungeonRewardMsg_8_24
	{
		public DungeonGetDungeonRewardMsg_8_24()
		{
		}

		public static int getCode()
		{
			return 2072;
		}

		/// <summary>
		/// Has no payload, so read leaves the stream position unchanged.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}

	}

	/// <summary>
	/// Shares id 2064 with DungeonSuperInfoMsg_8_16, whose read starts with a PSuperDungeonInfo
	/// list rather than a ushort code.
	/// </summary>
	public class DungeonGetMopUpRewardMsg_8_16
	{
		public ushort code;
		public uint mapid;
		public byte multiple;
		public System.Collections.Generic.List<PCustomDataType.PDungeonReward> reward = new System.Collections.Generic.List<PCustomDataType.PDungeonReward>();

		public DungeonGetMopUpRewardMsg_8_16()
		{
		}

		public static int getCode()
		{
			return 2064;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			multiple = proto_util.readUByte(msdata);
			// The reward list starts after the byte multiple; PDungeonReward.readLoop supplies all
			// of its contents.
			PCustomDataType.PDungeonReward.readLoop(msdata, reward);
		}

	}

	public class DungeonGetSuperRewardMsg_8_18
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PSuperDungeonReward> list = new System.Collections.Generic.List<PCustomDataType.PSuperDungeonReward>();

		public DungeonGetSuperRewardMsg_8_18()
		{
		}

		public static int getCode()
		{
			return 2066;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// The code comes first and then the PSuperDungeonReward list.
			// DungeonSuperRewardInfoMsg_8_17 holds the same list type but has no code.
			PCustomDataType.PSuperDungeonReward.readLoop(msdata, list);
		}

	}

	public class DungeonGetTowerRewardMsg_8_21
	{
		public ushort code;

		public DungeonGetTowerRewardMsg_8_21()
		{
		}

		public static int getCode()
		{
			return 2069;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}

	public class DungeonGetTrialRewardMsg_8_43
	{
		public ushort code;

		public DungeonGetTrialRewardMsg_8_43()
		{
		}

		public static int getCode()
		{
			return 2091;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}

	/// <summary>
	/// Reads monid and then gold, both uints, with no status code. Its id 2062 is also returned by
	/// DungeonAttackMsg_8_14 and DungeonSilverTreeAddSilverMsg_8_14.
	/// </summary>
	public class DungeonGoldTreeAddGoldMsg_8_14
	{
		public uint monid;
		public uint gold;

		public DungeonGoldTreeAddGoldMsg_8_14()
		{
		}

		public static int getCode()
		{
			return 2062;
		}

		public void read(MemoryStream msdata)
		{
			monid = proto_util.readUInt(msdata);
			gold = proto_util.readUInt(msdata);
		}

	}

	/// <summary>
	/// Shares id 2060 with DungeonSilverTreeClearCdMsg_8_12. Both read a single ushort code, so
	/// they decode the same bytes in the same way.
	/// </summary>
	public class DungeonGoldTreeClearCdMsg_8_12
	{
		public ushort code;

		public DungeonGoldTreeClearCdMsg_8_12()
		{
		}

		public static int getCode()
		{
			return 2060;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}

	/// <summary>
	/// Shares id 2059 with DungeonSilverTreeInfoMsg_8_11 but reads a byte, a uint and a ushort,
	/// while that class reads two bytes, so the same payload would be split up differently.
	/// </summary>
	public class DungeonGoldTreeInfoMsg_8_11
	{
		public byte times;
		public uint remainTime;
		public ushort diam;

		public DungeonGoldTreeInfoMsg_8_11()
		{
		}

		public static int getCode()
		{
			return 2059;
		}

		public void read(MemoryStream msdata)
		{
			times = proto_util.readUByte(msdata);
			remainTime = proto_util.readUInt(msdata);
			diam = proto_util.readUShort(msdata);
		}

	}

	public class DungeonGroupInfoMsg_8_3
	{
		public System.Collections.Generic.List<PCustomDataType.PDungeonMapInfo> group = new System.Collections.Generic.List<PCustomDataType.PDungeonMapInfo>();

		public DungeonGroupInfoMsg_8_3()
		{
		}

		public static int getCode()
		{
			return 2051;
		}

		public void read(MemoryStream msdata)
		{
			// Fills a list of PDungeonMapInfo records through readLoop. DungeonMapInfoMsg_8_2
			// instead decodes a single record of the same type.
			PCustomDataType.PDungeonMapInfo.readLoop(msdata, group);
		}

	}

	public class DungeonInfoMsg_8_8
	{
		public uint expire;

		public DungeonInfoMsg_8_8()
		{
		}

		public static int getCode()
		{
			return 2056;
		}

		public void read(MemoryStream msdata)
		{
			// The only field is one uint.
			expire = proto_util.readUInt(msdata);
		}

	}

	public class DungeonLeaveMsg_8_4
	{
		public DungeonLeaveMsg_8_4()
		{
		}

		public static int getCode()
		{
			return 2052;
		}

		/// <summary>
		/// Has no payload, so read consumes nothing.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}

	}

	public class DungeonMapInfoMsg_8_2
	{
		/// <summary>
		/// The record is created when the object is built, so read can call info.read on it without
		/// a null check; the nested record's own read decides its layout.
		/// </summary>
		public PCustomDataType.PDungeonMapInfo info = new PCustomDataType.PDungeonMapInfo();

		public DungeonMapInfoMsg_8_2()
		{
		}

		public static int getCode()
		{
			return 2050;
		}

		public void read(MemoryStream msdata)
		{
			info.read(msdata);
		}

	}

	public class DungeonMopUpMsg_8_15
	{
		public ushort code;
		public uint mapid;
		public System.Collections.Generic.List<PCustomDataType.PDungeonReward> reward = new System.Collections.Generic.List<PCustomDataType.PDungeonReward>();
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> extraReward = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public DungeonMopUpMsg_8_15()
		{
		}

		public static int getCode()
		{
			return 2063;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			// Two lists in sequence: reward first, then extraReward as PKeyValue records. Swapping
			// these two calls would misread both lists.
			PCustomDataType.PDungeonReward.readLoop(msdata, reward);
			PCustomDataType.PKeyValue.readLoop(msdata, extraReward);
		}

	}

	public class DungeonNoticeNewMsg_8_10
	{
		public uint mapid;

		public DungeonNoticeNewMsg_8_10()
		{
		}

		public static int getCode()
		{
			return 2058;
		}

		public void read(MemoryStream msdata)
		{
			// The only field is one uint mapid.
			mapid = proto_util.readUInt(msdata);
		}

	}

	/// <summary>
	/// Shares id 2054 with DungeonStopMsg_8_6, which has no payload, while this class reads a
	/// ushort code.
	/// </summary>
	public class DungeonPauseMsg_8_6
	{
		public ushort code;

		public DungeonPauseMsg_8_6()
		{
		}

		public static int getCode()
		{
			return 2054;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}

	public class DungeonRefreshExplorationMsg_8_31
	{
		public ushort code;
		public uint price;
		public System.Collections.Generic.List<byte> id = new System.Collections.Generic.List<byte>();

		public DungeonRefreshExplorationMsg_8_31()
		{
		}

		public static int getCode()
		{
			return 2079;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			price = proto_util.readUInt(msdata);
			// Same tail as DungeonExplorationMsg_8_30: a uint price followed by a byte list, with
			// a ushort code before them in place of the counter and cool time.
			proto_util.readLoopUByte(msdata, id);
		}

	}

	public class DungeonResetDungeonCountMsg_8_25
	{
		public ushort code;

		public DungeonResetDungeonCountMsg_8_25()
		{
		}

		public static int getCode()
		{
			return 2073;
		}

		public void read(MemoryStream msdata)
		{
			// The payload is only a ushort status code.
			code = proto_util.readUShort(msdata);
		}

	}

	/// <summary>
	/// Same id 2055 as DungeonContinueMsg_8_7. This class reads code and then remainTime, both
	/// ushorts.
	/// </summary>
	public class DungeonResumeMsg_8_7
	{
		public ushort code;
		public ushort remainTime;

		public DungeonResumeMsg_8_7()
		{
		}

		public static int getCode()
		{
			return 2055;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			remainTime = proto_util.readUShort(msdata);
		}

	}

	public class DungeonRewardMsg_8_5
	{
		public byte isFirstFinish;
		public byte grade;
		public byte extraTimes;
		public ushort time;
		public System.Collections.Generic.List<PCustomDataType.PDrawReward> drawGoods = new System.Collections.Generic.List<PCustomDataType.PDrawReward>();
		public System.Collections.Generic.List<PCustomDataType.PDrawReward> dropGoods = new System.Collections.Generic.List<PCustomDataType.PDrawReward>();

		public DungeonRewardMsg_8_5()
		{
		}

		public static int getCode()
		{
			return 2053;
		}

		public void read(MemoryStream msdata)
		{
			// Three single bytes and a ushort time come before two PDrawReward lists that use the
			// same helper. drawGoods is read first and dropGoods second, so the call order alone
			// separates them.
			isFirstFinish = proto_util.readUByte(msdata);
			grade = proto_util.readUByte(msdata);
			extraTimes = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
			PCustomDataType.PDrawReward.readLoop(msdata, drawGoods);
			PCustomDataType.PDrawReward.readLoop(msdata, dropGoods);
		}

	}

	/// <summary>
	/// Same layout and id (2062) as DungeonGoldTreeAddGoldMsg_8_14: monid and then a second uint,
	/// with no status code.
	/// </summary>
	public class DungeonSilverTreeAddSilverMsg_8_14
	{
		public uint monid;
		public uint silver;

		public DungeonSilverTreeAddSilverMsg_8_14()
		{
		}

		public static int getCode()
		{
			return 2062;
		}

		public void read(MemoryStream msdata)
		{
			monid = proto_util.readUInt(msdata);
			silver = proto_util.readUInt(msdata);
		}

	}

	public class DungeonSilverTreeClearCdMsg_8_12
	{
		public ushort code;

		public DungeonSilverTreeClearCdMsg_8_12()
		{
		}

		public static int getCode()
		{
			return 2060;
		}

		public void read(MemoryStream msdata)
		{
			// Decodes exactly like DungeonGoldTreeClearCdMsg_8_12 and uses the same id, 2060.
			code = proto_util.readUShort(msdata);
		}

	}

	public class DungeonSilverTreeInfoMsg_8_11
	{
		public byte times;
		/// <summary>
		/// Here remainTime is one byte, while the gold-tree info message reads it as a uint and
		/// adds a ushort diam.
		/// </summary>
		public byte remainTime;

		public DungeonSilverTreeInfoMsg_8_11()
		{
		}

		public static int getCode()
		{
			return 2059;
		}

		public void read(MemoryStream msdata)
		{
			times = proto_util.readUByte(msdata);
			remainTime = proto_util.readUByte(msdata);
		}

	}

	public class DungeonSpiritSoulMsg_8_23
	{
		public uint spiritSoul;

		public DungeonSpiritSoulMsg_8_23()
		{
		}

		public static int getCode()
		{
			return 2071;
		}

		public void read(MemoryStream msdata)
		{
			// The only field is one uint.
			spiritSoul = proto_util.readUInt(msdata);
		}

	}

	public class DungeonStopMsg_8_6
	{
		public DungeonStopMsg_8_6()
		{
		}

		public static int getCode()
		{
			// Has no payload; it shares id 2054 with DungeonPauseMsg_8_6.
			return 2054;
		}

		public void read(MemoryStream msdata)
		{
		}

	}

	public class DungeonSuperInfoMsg_8_16
	{
		public uint maxid;
		public System.Collections.Generic.List<PCustomDataType.PSuperDungeonInfo> info = new System.Collections.Generic.List<PCustomDataType.PSuperDungeonInfo>();

		public DungeonSuperInfoMsg_8_16()
		{
		}

		public static int getCode()
		{
			return 2064;
		}

		public void read(MemoryStream msdata)
		{
			// The list is read before maxid, even though maxid is declared first. The order of the
			// read calls, not the order of the fields, defines the layout.
			PCustomDataType.PSuperDungeonInfo.readLoop(msdata, info);
			maxid = proto_util.readUInt(msdata);
		}

	}

	public class DungeonSuperRewardInfoMsg_8_17
	{
		public System.Collections.Generic.List<PCustomDataType.PSuperDungeonReward> list = new System.Collections.Generic.List<PCustomDataType.PSuperDungeonReward>();

		public DungeonSuperRewardInfoMsg_8_17()
		{
		}

		public static int getCode()
		{
			return 2065;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one PSuperDungeonReward list, with no status code.
			PCustomDataType.PSuperDungeonReward.readLoop(msdata, list);
		}

	}

	public class DungeonTowerInfoMsg_8_20
	{
		public uint mapid;
		public uint maxid;
		public uint spiritPoint;
		public uint spiritSoul;
		public byte resetTime;
		public ushort price;
		public uint hp;

		public DungeonTowerInfoMsg_8_20()
		{
		}

		public static int getCode()
		{
			return 2068;
		}

		public void read(MemoryStream msdata)
		{
			// Seven fixed fields in declaration order: four uints, the byte resetTime, the ushort
			// price, and a final uint hp.
			mapid = proto_util.readUInt(msdata);
			maxid = proto_util.readUInt(msdata);
			spiritPoint = proto_util.readUInt(msdata);
			spiritSoul = proto_util.readUInt(msdata);
			resetTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
			hp = proto_util.readUInt(msdata);
		}

	}

	public class DungeonTowerMopupMsg_8_27
	{
		public ushort code;

		public DungeonTowerMopupMsg_8_27()
		{
		}

		public static int getCode()
		{
			return 2075;
		}

		public void read(MemoryStream msdata)
		{
			// The payload is only a ushort status code.
			code = proto_util.readUShort(msdata);
		}

	}

	public class DungeonTowerResetMsg_8_22
	{
		public ushort code;
		public uint mapid;
		public byte resetTime;
		public ushort price;

		public DungeonTowerResetMsg_8_22()
		{
		}

		public static int getCode()
		{
			return 2070;
		}

		public void read(MemoryStream msdata)
		{
			// resetTime and price have the same byte and ushort widths as in
			// DungeonTowerInfoMsg_8_20, and a ushort code comes before them.
			code = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			resetTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
		}

	}

	public class DungeonTrialInfoMsg_8_41
	{
		public System.Collections.Generic.List<PCustomDataType.PTrialInfo> info = new System.Collections.Generic.List<PCustomDataType.PTrialInfo>();

		public DungeonTrialInfoMsg_8_41()
		{
		}

		public static int getCode()
		{
			return 2089;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one PTrialInfo list.
			PCustomDataType.PTrialInfo.readLoop(msdata, info);
		}

	}

	public class DungeonTrialRewardMsg_8_42
	{
		public byte cost;
		public PCustomDataType.PTrialInfo info = new PCustomDataType.PTrialInfo();
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> goods = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public DungeonTrialRewardMsg_8_42()
		{
		}

		public static int getCode()
		{
			return 2090;
		}

		public void read(MemoryStream msdata)
		{
			// info is decoded before cost, even though cost is declared first, and the PKeyValue
			// goods list comes last.
			info.read(msdata);
			cost = proto_util.readUByte(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}

	}

	public class DungeonWaveMsg_8_36
	{
		public ushort wave;
		public ushort waveSum;

		public DungeonWaveMsg_8_36()
		{
		}

		public static int getCode()
		{
			return 2084;
		}

		public void read(MemoryStream msdata)
		{
			// Two ushorts: wave, then waveSum.
			wave = proto_util.readUShort(msdata);
			waveSum = proto_util.readUShort(msdata);
		}

	}

	public class DungeonWorldInfoMsg_8_1
	{
		public System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();

		public DungeonWorldInfoMsg_8_1()
		{
		}

		public static int getCode()
		{
			return 2049;
		}

		public void read(MemoryStream msdata)
		{
			// Fills a list of uints with readLoopUInt, the uint counterpart of the readLoopUByte
			// used for byte lists.
			proto_util.readLoopUInt(msdata, ids);
		}

	}

}
