/*
 * Decodes server messages about the player role. Each class exposes a static getCode value and a
 * read method that fills its public fields from a MemoryStream, in declaration order, through
 * proto_util readers. Nested and repeated records are handed to PCustomDataType types. Every
 * getCode value equals 3 * 256 plus the last number in the class name: for example, 775 = 768 + 7
 * for RoleChangeNameMsg_3_7. The classes share no state. Each read must follow the widths and
 * order of the incoming fields, since one mismatch shifts every field after it.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class RoleChangeNameMsg_3_7
	{
		public ushort code;
		public ulong id;
		public string newName = string.Empty;
	
		public static int getCode()
		{
			return 775;
		}
		
		/// <summary>
		/// The ushort code and ulong id are read first. The name string is then read from where
		/// readULong left the stream.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readULong(msdata);
			newName = proto_util.readString(msdata);
		}
	}

	public class RoleCheckChnameMsg_3_8
	{
		public ushort code;
	
		public static int getCode()
		{
			return 776;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class RoleExpIncMsg_3_10
	{
		public uint inc;
		public byte hasWorldExp;
	
		public static int getCode()
		{
			return 778;
		}
		
		/// <summary>
		/// hasWorldExp is read as a raw byte after the uint increment, not through readBool.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			inc = proto_util.readUInt(msdata);
			hasWorldExp = proto_util.readUByte(msdata);
		}
	}

	public class RoleFortuneMsg_3_5
	{
		public uint gold;
		public uint diam;
		public uint diamBind;
		public uint repu;
		public uint arena;
		public uint expedition;
	
		public static int getCode()
		{
			return 773;
		}
		
		/// <summary>
		/// There is no code field. The six uint balances are read back to back, so gold is taken
		/// from the start of the body.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			gold = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
			diamBind = proto_util.readUInt(msdata);
			repu = proto_util.readUInt(msdata);
			arena = proto_util.readUInt(msdata);
			expedition = proto_util.readUInt(msdata);
		}
	}

	public class RoleGmZhyListMsg_3_50
	{
		public List<PCustomDataType.PGmZhy> zhyList = new List<PCustomDataType.PGmZhy>();
	
		public static int getCode()
		{
			return 818;
		}
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGmZhy.readLoop(msdata, zhyList);
		}
	}

	public class RoleGoldBuyInfoMsg_3_42
	{
		public ushort code;
		public ushort times;
		public ushort remainTimes;
		public ushort diam;
		public uint gold;
		public ushort batchDiam;
	
		public static int getCode()
		{
			return 810;
		}
		
		/// <summary>
		/// gold is the one uint in this layout. The other five values, including diam and
		/// batchDiam, are ushorts.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
			remainTimes = proto_util.readUShort(msdata);
			diam = proto_util.readUShort(msdata);
			gold = proto_util.readUInt(msdata);
			batchDiam = proto_util.readUShort(msdata);
		}
	}

	public class RoleGoldBuyMsg_3_43
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> critList = new List<PCustomDataType.PKeyValue>();
	
		public static int getCode()
		{
			return 811;
		}
		
		/// <summary>
		/// The crit results follow the code as key-value records filled by PKeyValue.readLoop.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, critList);
		}
	}

	public class RoleHpMpChangeMsg_3_6
	{
		public static int getCode()
		{
			return 774;
		}
		
		/// <summary>
		/// The body is empty, so nothing is consumed from msdata.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}

	public class RoleInfoMsg_3_1
	{
		/// <summary>
		/// Built at construction and filled in place by role.read, so it is never null.
		/// </summary>
		public PCustomDataType.PRoleAttr role = new PCustomDataType.PRoleAttr();
	
		public static int getCode()
		{
			return 769;
		}
		
		public void read(MemoryStream msdata)
		{
			role.read(msdata);
		}
	}

	public class RoleInfoOtherMsg_3_3
	{
		public ushort code;
		public List<PCustomDataType.PRoleAttr> role = new List<PCustomDataType.PRoleAttr>();
		public List<PCustomDataType.PGoods> goodsList = new List<PCustomDataType.PGoods>();
	
		public static int getCode()
		{
			return 771;
		}
		
		/// <summary>
		/// Two lists are read back to back: role attribute records, then goods records. The goods
		/// list starts where PRoleAttr.readLoop stopped. Here role is a list, though
		/// RoleInfoMsg_3_1 holds a single PRoleAttr.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PRoleAttr.readLoop(msdata, role);
			PCustomDataType.PGoods.readLoop(msdata, goodsList);
		}
	}

	public class RoleListMsg_3_2
	{
		public List<PCustomDataType.PBuff> list = new List<PCustomDataType.PBuff>();
	
		public static int getCode()
		{
			return 770;
		}
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBuff.readLoop(msdata, list);
		}
	}

	public class RoleMaxFightPointMsg_3_52
	{
		public uint maxFightPoint;
	
		public static int getCode()
		{
			return 820;
		}
		
		public void read(MemoryStream msdata)
		{
			maxFightPoint = proto_util.readUInt(msdata);
		}
	}

	public class RoleOnlineTimeMsg_3_30
	{
		public uint time;
		public byte cm;
	
		public static int getCode()
		{
			return 798;
		}
		
		/// <summary>
		/// A uint time followed by a single byte cm.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			time = proto_util.readUInt(msdata);
			cm = proto_util.readUByte(msdata);
		}
	}

	public class RolePointMsg_3_51
	{
		public byte type;
		public uint point;
	
		public static int getCode()
		{
			return 819;
		}
		
		/// <summary>
		/// The byte type comes before the uint point.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			point = proto_util.readUInt(msdata);
		}
	}

	public class RoleResetTopPointMsg_3_55
	{
		public ushort code;
		public byte type;
	
		public static int getCode()
		{
			return 823;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	public class RoleReviveMsg_3_20
	{
		public ushort code;
		public byte type;
		public ulong id;
		public ushort x;
		public ushort y;
	
		public static int getCode()
		{
			return 788;
		}
		
		/// <summary>
		/// id is read as a ulong and the coordinates as ushorts here, while RoleSyncMsg_3_44 reads
		/// id, x and y as uints.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			id = proto_util.readULong(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
	}

	public class RoleSilverBuyInfoMsg_3_42
	{
		public ushort code;
		public ushort times;
		public ushort remainTimes;
		public ushort gold;
		public ushort batchGold;
	
		public static int getCode()
		{
			return 810;
		}
		
		/// <summary>
		/// All five fields are ushorts, so gold here is narrower than the uint gold of
		/// RoleGoldBuyInfoMsg_3_42.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
			remainTimes = proto_util.readUShort(msdata);
			gold = proto_util.readUShort(msdata);
			batchGold = proto_util.readUShort(msdata);
		}
	}

	public class RoleSilverBuyMsg_3_43
	{
		public ushort code;
		public byte type;
	
		public static int getCode()
		{
			return 811;
		}
		
		/// <summary>
		/// Same shape as RoleVigourBuyMsg_3_40 and RoleResetTopPointMsg_3_55: a ushort code, then a
		/// byte type.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	public class RoleSyncMsg_3_44
	{
		public uint id;
		public byte state;
		public uint x;
		public uint y;
		public byte dir;
	
		public static int getCode()
		{
			return 812;
		}
		
		/// <summary>
		/// The single-byte state and dir fields sit around the two uint coordinates, with state
		/// read before x and dir after y.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
			dir = proto_util.readUByte(msdata);
		}
	}

	public class RoleTopSkilInfoMsg_3_52
	{
		public List<PCustomDataType.PTopSkill> list = new List<PCustomDataType.PTopSkill>();
	
		public static int getCode()
		{
			return 820;
		}
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTopSkill.readLoop(msdata, list);
		}
	}

	public class RoleUpgradeMsg_3_11
	{
		public byte lvl;
		public ushort topLvl;
		public ulong exp;
		public ulong expFull;
	
		public static int getCode()
		{
			return 779;
		}
		
		/// <summary>
		/// lvl is a single byte, so at most 255, while topLvl is a ushort and both exp values are
		/// ulongs. All four are read in this order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			lvl = proto_util.readUByte(msdata);
			topLvl = proto_util.readUShort(msdata);
			exp = proto_util.readULong(msdata);
			expFull = proto_util.readULong(msdata);
		}
	}

	public class RoleUpgradeTopSkillMsg_3_54
	{
		public ushort code;
		public uint skillId;
		public uint newSkillId;
	
		public static int getCode()
		{
			return 822;
		}
		
		/// <summary>
		/// Reads the code, then the current and replacement skill ids as uints.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			skillId = proto_util.readUInt(msdata);
			newSkillId = proto_util.readUInt(msdata);
		}
	}

	public class RoleVigourBuyMsg_3_40
	{
		public ushort code;
		public byte type;
	
		public static int getCode()
		{
			return 808;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	public class RoleVigourGiftGetMsg_3_39
	{
		public ushort code;
	
		public static int getCode()
		{
			return 807;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class RoleVigourGiftInfoMsg_3_38
	{
		public List<PCustomDataType.PVigourGiftInfo> list = new List<PCustomDataType.PVigourGiftInfo>();
	
		public static int getCode()
		{
			return 806;
		}
		
		public void read(MemoryStream msdata)
		{
			// The body is only a PVigourGiftInfo record list with no code.
			PCustomDataType.PVigourGiftInfo.readLoop(msdata, list);
		}
	}

	public class RoleVigourInfoMsg_3_41
	{
		public ushort vigour;
		public ushort vigourFull;
		public ushort diam;
		public ushort buyTime;
		public ushort times;
	
		public static int getCode()
		{
			return 809;
		}
		
		/// <summary>
		/// Five ushorts with no leading code, read in declaration order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			vigour = proto_util.readUShort(msdata);
			vigourFull = proto_util.readUShort(msdata);
			diam = proto_util.readUShort(msdata);
			buyTime = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
		}
	}

}
