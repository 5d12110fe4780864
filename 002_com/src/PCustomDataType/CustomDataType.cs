/*
 * Defines the records that are written to and read from a MemoryStream as a fixed sequence of
 * fields, with no tags or lengths per record, so the reading side must consume fields in exactly
 * the order the writing side produced them. Each record's read and write walk the same fields in
 * the same order and hand primitives, strings and nested records to proto_util or to the nested
 * type's own read, write, readLoop and writeLoop. Lists go on the wire as a 16-bit count followed
 * by that many records. DeepCopy builds on this symmetry by writing a record to a scratch stream
 * and reading it back into a new instance.
 */
using System;
using System.Collections.Generic;
using Proto;
using System.IO;

namespace PCustomDataType
{
	/// <summary>
	/// Wire layout: the attr record, then the trumpList count and records, then the topSkill count
	/// and values.
	/// </summary>
	[Serializable]
	public class PBattleInfo 
	{
		/// <summary>
		/// Created up front because read fills this existing instance in place instead of assigning
		/// a new one.
		/// </summary>
		public PBaseAttr attr = new PBaseAttr();    //角色属性
		public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();
		public List<uint> topSkill = new List<uint>();    //顶级技能

		public PBattleInfo()
		{}
		/// <summary>
		/// Must stay in the same order as write; a swapped pair would make every later field read
		/// from the wrong offset.
		/// </summary>
		public  void read(MemoryStream msdata)
		{
			this.attr.read(msdata);
			PTrumpSetInfo.readLoop(msdata, this.trumpList);
			proto_util.readLoopUInt(msdata, this.topSkill);
		}
		public  void write(MemoryStream msdata)
		{
			this.attr.write(msdata);
			PTrumpSetInfo.writeLoop(msdata, this.trumpList);
			proto_util.writeLoopUInt(msdata, this.topSkill);
		}
		
		/// <summary>
		/// Reads a 16-bit count, then that many records, and appends them to p without clearing it,
		/// so items already in p are kept ahead of the new ones; a count of zero or below adds
		/// nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PBattleInfo> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PBattleInfo item = new PBattleInfo();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		/// <summary>
		/// The count is cast to short, so lists must stay within 0..32767 items to round-trip; for
		/// example 40000 items cast to -25536, for which readLoop's loop runs zero times.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PBattleInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBattleInfo item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// MemberwiseClone copies only references, so the copy shares attr, trumpList and topSkill
		/// with this record and edits to them show through both.
		/// </summary>
		public PBattleInfo ShallowCopy()
		{
			return (PBattleInfo)this.MemberwiseClone();
		}
		/// <summary>
		/// Gives a copy that shares no lists or nested records: this record is written to a scratch
		/// stream and read back into a fresh instance whose lists start empty, so nothing is
		/// appended twice.
		/// </summary>
		public PBattleInfo DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			// write leaves the position at the end of the data, so it is rewound to zero before
			// read; without that, read would start past the last byte.
			tmpStream.Position = 0;
			PBattleInfo ret = new PBattleInfo();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire layout: id as uint, type as a single unsigned byte, then hp as uint.
	/// </summary>
	[Serializable]
	public class PBattleObj 
	{
		public uint id;
		public byte type;   //1=>role 2=>pet 3=>ywtz
		public uint hp;   //剩余血量

		public PBattleObj()
		{}
		public  void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
			this.hp = proto_util.readUInt(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, this.id);
			proto_util.writeUByte(msdata, this.type);
			proto_util.writeUInt(msdata, this.hp);
		}
		
		public static void readLoop(MemoryStream msdata, List<PBattleObj> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PBattleObj item = new PBattleObj();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PBattleObj> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBattleObj item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// Every field is a value type, so this copy is already independent of the original.
		/// </summary>
		public PBattleObj ShallowCopy()
		{
			return (PBattleObj)this.MemberwiseClone();
		}
	}

	/// <summary>
	/// Wire layout: id as ulong, petHp as uint, then the role list and the trumpList, each with its
	/// own 16-bit count.
	/// </summary>
	[Serializable]
	public class PBattleRole 
	{
		public ulong id;
		public uint petHp;  //宠物血量
		/// <summary>
		/// Read and written through PBaseAttr.readLoop and writeLoop, so this list carries its own
		/// count on the wire, unlike the single attr of PBattleInfo.
		/// </summary>
		public List<PBaseAttr> role = new List<PBaseAttr>();
		//skill/defend/speed/strength/hp/dexterity/luck
		//攻击    防御     速度     力量        生命     敏捷       幸运
		public List<PTrump> trumpList = new List<PTrump>();

		public PBattleRole()
		{}
		/// <summary>
		/// readLoop appends to the existing lists, so calling read twice on the same instance
		/// leaves role and trumpList holding both sets of entries.
		/// </summary>
		public  void read(MemoryStream msdata)
		{
			this.id = proto_util.readULong(msdata);
			this.petHp = proto_util.readUInt(msdata);
			PBaseAttr.readLoop(msdata, this.role);
			PTrump.readLoop(msdata, this.trumpList);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, this.id);
			proto_util.writeUInt(msdata, this.petHp);
			PBaseAttr.writeLoop(msdata, this.role);
			PTrump.writeLoop(msdata, this.trumpList);
		}
		
		public static void readLoop(MemoryStream msdata, List<PBattleRole> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PBattleRole item = new PBattleRole();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PBattleRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBattleRole item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// The copy shares the role and trumpList objects with the original; use DeepCopy for
		/// separate lists.
		/// </summary>
		public PBattleRole ShallowCopy()
		{
			return (PBattleRole)this.MemberwiseClone();
		}
		/// <summary>
		/// Same write-then-read round trip as PBattleInfo.DeepCopy, so both lists in the result
		/// hold new instances.
		/// </summary>
		public PBattleRole DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PBattleRole ret = new PBattleRole();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire layout: silver as uint followed by canBuy as bool.
	/// </summary>
	public class PBuySilverType 
	{
		public uint silver; //可购买银两
		public bool canBuy; //是否能购买 vip等级不足

		public PBuySilverType()
		{}
		public  void read(MemoryStream msdata)
		{
			this.silver = proto_util.readUInt(msdata);
			this.canBuy = proto_util.readBool(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, this.silver);
			proto_util.writeBool(msdata, this.canBuy);
		}
		
		/// <summary>
		/// Appends to p as the other readLoop methods do; the count is a signed 16-bit value read
		/// before any item.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PBuySilverType> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PBuySilverType item = new PBuySilverType();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PBuySilverType> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBuySilverType item in p)
			{
				item.write(msdata);
			}
		}
	}

	/// <summary>
	/// Wire layout: group and set as one unsigned byte each, then hp as uint.
	/// </summary>
	[Serializable]
	public class PChallengeGodPetHp 
	{
		public byte group;
		public byte set;
		public uint hp;   //剩余血量

		public PChallengeGodPetHp()
		{}
		public  void read(MemoryStream msdata)
		{
			this.group = proto_util.readUByte(msdata);
			this.set = proto_util.readUByte(msdata);
			this.hp = proto_util.readUInt(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, this.group);
			proto_util.writeUByte(msdata, this.set);
			proto_util.writeUInt(msdata, this.hp);
		}
		
		public static void readLoop(MemoryStream msdata, List<PChallengeGodPetHp> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PChallengeGodPetHp item = new PChallengeGodPetHp();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PChallengeGodPetHp> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChallengeGodPetHp item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// Only value-type fields, so the shallow copy does not share state with the original.
		/// </summary>
		public PChallengeGodPetHp ShallowCopy()
		{
			return (PChallengeGodPetHp)this.MemberwiseClone();
		}
		public PChallengeGodPetHp DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PChallengeGodPetHp ret = new PChallengeGodPetHp();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire layout is the scalar fields in declaration order from serverId to guard, then the attr
	/// record, then the skills count and values, then the trumpList count and records.
	/// </summary>
	[Serializable]
	public class PChallengeGodRole 
	{
		public uint serverId;
		public string name = string.Empty;
		public byte job;
		public byte sex;
		public byte lvl;
		public uint weapon;
		public byte weaponStar;
		public uint fashion;
		public byte fashionStar;
		public uint wing;
		public byte wingAwakeLvl;
		public byte guard;
		public PBaseAttr attr = new PBaseAttr();
		public List<uint> skills = new List<uint>();
		public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();

		public PChallengeGodRole()
		{}
		/// <summary>
		/// Strings, bytes and uints are interleaved, so any change to this order has to be made in
		/// write as well.
		/// </summary>
		public  void read(MemoryStream msdata)
		{
			this.serverId = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUByte(msdata);
			this.weapon = proto_util.readUInt(msdata);
			this.weaponStar = proto_util.readUByte(msdata);
			this.fashion = proto_util.readUInt(msdata);
			this.fashionStar = proto_util.readUByte(msdata);
			this.wing = proto_util.readUInt(msdata);
			this.wingAwakeLvl = proto_util.readUByte(msdata);
			this.guard = proto_util.readUByte(msdata);
			// attr, skills and trumpList are read last and filled in place; skills and trumpList
			// are appended to, not replaced.
			this.attr.read(msdata);
			proto_util.readLoopUInt(msdata, this.skills);
			PTrumpSetInfo.readLoop(msdata, this.trumpList);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, this.serverId);
			proto_util.writeString(msdata, this.name);
			proto_util.writeUByte(msdata, this.job);
			proto_util.writeUByte(msdata, this.sex);
			proto_util.writeUByte(msdata, this.lvl);
			proto_util.writeUInt(msdata, this.weapon);
			proto_util.writeUByte(msdata, this.weaponStar);
			proto_util.writeUInt(msdata, this.fashion);
			proto_util.writeUByte(msdata, this.fashionStar);
			proto_util.writeUInt(msdata, this.wing);
			proto_util.writeUByte(msdata, this.wingAwakeLvl);
			proto_util.writeUByte(msdata, this.guard);
			this.attr.write(msdata);
			proto_util.writeLoopUInt(msdata, this.skills);
			PTrumpSetInfo.writeLoop(msdata, this.trumpList);
		}
		
		public static void readLoop(MemoryStream msdata, List<PChallengeGodRole> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PChallengeGodRole item = new PChallengeGodRole();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PChallengeGodRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChallengeGodRole item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// name is an immutable string so sharing it is harmless, but attr, skills and trumpList
		/// are the same objects in both records.
		/// </summary>
		public PChallengeGodRole ShallowCopy()
		{
			return (PChallengeGodRole)this.MemberwiseClone();
		}
		/// <summary>
		/// Round trip through a scratch stream rewound to zero; the result owns its own attr and
		/// lists.
		/// </summary>
		public PChallengeGodRole DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PChallengeGodRole ret = new PChallengeGodRole();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire layout: rank as ushort, roleId as ulong, name as a string, phase as byte, score as
	/// uint, serverId as ushort.
	/// </summary>
	[Serializable]
	public class PCrossKwQualifyRank 
	{
		public ushort rank;
		public ulong roleId;
		public string name = string.Empty;
		public byte phase;
		public uint score;
		/// <summary>
		/// Written as ushort here but as uint in PChallengeGodRole, so the two serverId fields do
		/// not share a wire width.
		/// </summary>
		public ushort serverId;

		public PCrossKwQualifyRank()
		{}
		public  void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.phase = proto_util.readUByte(msdata);
			this.score = proto_util.readUInt(msdata);
			this.serverId = proto_util.readUShort(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, this.rank);
			proto_util.writeULong(msdata, this.roleId);
			proto_util.writeString(msdata, this.name);
			proto_util.writeUByte(msdata, this.phase);
			proto_util.writeUInt(msdata, this.score);
			proto_util.writeUShort(msdata, this.serverId);
		}
		
		public static void readLoop(MemoryStream msdata, List<PCrossKwQualifyRank> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PCrossKwQualifyRank item = new PCrossKwQualifyRank();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PCrossKwQualifyRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCrossKwQualifyRank item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// Fields are value types or immutable strings, so this copy does not change when the
		/// original does.
		/// </summary>
		public PCrossKwQualifyRank ShallowCopy()
		{
			return (PCrossKwQualifyRank)this.MemberwiseClone();
		}
		public PCrossKwQualifyRank DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PCrossKwQualifyRank ret = new PCrossKwQualifyRank();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Same layout as PCrossKwQualifyRank without the phase byte: rank, roleId, name, score,
	/// serverId.
	/// </summary>
	[Serializable]
	public class PCrossPvpDuelRank 
	{
		public ushort rank;
		public ulong roleId;
		public string name = string.Empty;
		public uint score;
		public ushort serverId;

		public PCrossPvpDuelRank()
		{}
		public  void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.score = proto_util.readUInt(msdata);
			this.serverId = proto_util.readUShort(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, this.rank);
			proto_util.writeULong(msdata, this.roleId);
			proto_util.writeString(msdata, this.name);
			proto_util.writeUInt(msdata, this.score);
			proto_util.writeUShort(msdata, this.serverId);
		}
		
		public static void readLoop(MemoryStream msdata, List<PCrossPvpDuelRank> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PCrossPvpDuelRank item = new PCrossPvpDuelRank();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PCrossPvpDuelRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCrossPvpDuelRank item in p)
			{
				item.write(msdata);
			}
		}
		
		public PCrossPvpDuelRank ShallowCopy()
		{
			return (PCrossPvpDuelRank)this.MemberwiseClone();
		}
		public PCrossPvpDuelRank DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PCrossPvpDuelRank ret = new PCrossPvpDuelRank();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire layout: time as uint, isGoing as bool, then each side as a ulong id followed by its
	/// name string, A before B.
	/// </summary>
	[Serializable]
	public class PCurrentWedding 
	{
		public uint time;
		public bool isGoing;
		public ulong ridA;
		public string nameA = string.Empty;
		public ulong ridB;
		public string nameB = string.Empty;

		public PCurrentWedding()
		{}
		public  void read(MemoryStream msdata)
		{
			this.time = proto_util.readUInt(msdata);
			this.isGoing = proto_util.readBool(msdata);
			this.ridA = proto_util.readULong(msdata);
			this.nameA = proto_util.readString(msdata);
			this.ridB = proto_util.readULong(msdata);
			this.nameB = proto_util.readString(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, this.time);
			proto_util.writeBool(msdata, this.isGoing);
			proto_util.writeULong(msdata, this.ridA);
			proto_util.writeString(msdata, this.nameA);
			proto_util.writeULong(msdata, this.ridB);
			proto_util.writeString(msdata, this.nameB);
		}
		
		public static void readLoop(MemoryStream msdata, List<PCurrentWedding> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PCurrentWedding item = new PCurrentWedding();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PCurrentWedding> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCurrentWedding item in p)
			{
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// Only value types and strings, so the shallow copy is independent of the original.
		/// </summary>
		public PCurrentWedding ShallowCopy()
		{
			return (PCurrentWedding)this.MemberwiseClone();
		}
		public PCurrentWedding DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PCurrentWedding ret = new PCurrentWedding();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire layout: id and state as one unsigned byte each, then value as uint.
	/// </summary>
	[Serializable]
	public class PDailyGoal 
	{
		public byte id;
		public byte state;	//0:不能领取 1:可领取 2: 已领取
		public uint value;

		public PDailyGoal()
		{}
		public  void read(MemoryStream msdata)
		{
			this.id = proto_util.readUByte(msdata);
			this.state = proto_util.readUByte(msdata);
			this.value = proto_util.readUInt(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, this.id);
			proto_util.writeUByte(msdata, this.state);
			proto_util.writeUInt(msdata, this.value);
		}
		
		public static void readLoop(MemoryStream msdata, List<PDailyGoal> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PDailyGoal item = new PDailyGoal();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PDailyGoal> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDailyGoal item in p)
			{
				item.write(msdata);
			}
		}
		
		public PDailyGoal ShallowCopy()
		{
			return (PDailyGoal)this.MemberwiseClone();
		}
		public PDailyGoal DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PDailyGoal ret = new PDailyGoal();
			ret.read(tmpStream);
			return ret;
		}
	}

	/// <summary>
	/// Wire order is id, totalDamage, vip, name, which differs from the order the fields are
	/// declared in; the read and write bodies define the wire format.
	/// </summary>
	[Serializable]
	public class PDamageRankRole 
	{
		public ulong id;
		public string name = string.Empty;
		public uint totalDamage;
		public byte vip;

		public PDamageRankRole()
		{}
		/// <summary>
		/// name is read last to match write; following declaration order here would read
		/// totalDamage's bytes as the start of a string.
		/// </summary>
		public  void read(MemoryStream msdata)
		{
			this.id = proto_util.readULong(msdata);
			this.totalDamage = proto_util.readUInt(msdata);
			this.vip = proto_util.readUByte(msdata);
			this.name = proto_util.readString(msdata);
		}
		public  void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, this.id);
			proto_util.writeUInt(msdata, this.totalDamage);
			proto_util.writeUByte(msdata, this.vip);
			proto_util.writeString(msdata, this.name);
		}
		
		public static void readLoop(MemoryStream msdata, List<PDamageRankRole> p)
		{
			int len = proto_util.readShort(msdata);
			for(int idx = 0; idx < len; ++idx)
			{
				PDamageRankRole item = new PDamageRankRole();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PDamageRankRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDamageRankRole item in p)
			{
				item.write(msdata);
			}
		}
		
		public PDamageRankRole ShallowCopy()
		{
			return (PDamageRankRole)this.MemberwiseClone();
		}
		/// <summary>
		/// Writes this record to a scratch stream, rewinds it and reads it into a fresh instance,
		/// relying on read and write using the same field order.
		/// </summary>
		public PDamageRankRole DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PDamageRankRole ret = new PDamageRankRole();
			ret.read(tmpStream);
			return ret;
		}
	}
}
