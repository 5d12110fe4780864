/*
 * Defines plain record classes that the network layer fills from a MemoryStream and writes back to
 * one, with each field taking a fixed position in the byte sequence. For every record, read and
 * write visit the same fields in the same order. readLoop and writeLoop frame a list of records
 * behind a signed 16-bit count. The records share no state beyond the proto_util helpers and the
 * stream position, which every call moves forward. DeepCopy calls write and then read on a private
 * stream, so a deep copy holds exactly what the wire format carries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
///<summary>
///可配置数据类型定义
///</summary>

namespace PCustomDataType
{
	///<summary>
	///单项奖励类型
	///</summary>
	[Serializable]
	public class PLuckyRoulette
	{
		///<summary>
		///类型id
		///</summary>
		public uint id;
		///<summary>
		///奖励类型
		///</summary>
		///0 系统自动
		///1 玩家
		public byte type;
		///<summary>
		///奖励类型名称
		///</summary>
		public string name=string.Empty;
		///<summary>
		///奖励类型描写
		///</summary>
		public string desc=string.Empty;
		///<summary>
		///甜心提示
		///</summary>
		public string sweetPrompt=string.Empty;
		///<summary>
		///活动开始时间
		///</summary>
		public uint startTime;
		///<summary>
		///活动结束时间
		///</summary>
		public uint endTime;
		///<summary>
		///参考人数
		///</summary>
		public uint count;
		///<summary>
		///累计消耗
		///</summary>
		public uint sum;
		///<summary>
		///单次价格
		///</summary>
		public ushort price;
		///<summary>
		///奖励结果
		///</summary>
		public List<PKeyValue> reward=new List<PKeyValue>();

		public PLuckyRoulette()
		{
		}
		/// <summary>
		/// Fields are taken from the current stream position in strict order, with no tags or
		/// per-field markers, so this order must match write and the sender. Swapping two lines
		/// here would shift every later field, and the reward entries would be read from the wrong
		/// bytes.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			desc = proto_util.readString(msdata);
			sweetPrompt = proto_util.readString(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			price = proto_util.readUShort(msdata);
			// The reward entries come last and are framed by PKeyValue's own loop reader, so they
			// begin directly after the price value in the stream.
			PKeyValue.readLoop(msdata,reward);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,type);
			proto_util.writeString(msdata,name);
			proto_util.writeString(msdata,desc);
			proto_util.writeString(msdata,sweetPrompt);
			proto_util.writeUInt(msdata,startTime);
			proto_util.writeUInt(msdata,endTime);
			proto_util.writeUInt(msdata,count);
			proto_util.writeUInt(msdata,sum);
			proto_util.writeUShort(msdata,price);
			PKeyValue.writeLoop(msdata,reward);
		}
		/// <summary>
		/// Reads a signed 16-bit count and then that many records, appending each one to p without
		/// clearing it. For example, a count of 3 read into a list that already holds 2 leaves 5
		/// entries. A count of zero or below runs no iterations, and p must be non-null once the
		/// count is positive.
		/// </summary>
		public static void readLoop(MemoryStream msdata,List<PLuckyRoulette> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PLuckyRoulette code = new PLuckyRoulette();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PLuckyRoulette> p)
		{
			// The count is cast to short, so a list must stay at or below 32767 entries for
			// readLoop to read back the same number.
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PLuckyRoulette code in p)
			{
				code.write(msdata);
			}
		}
		/// <summary>
		/// MemberwiseClone copies field values, so the copy and this instance share the same reward
		/// list object, and adding to one list shows in the other.
		/// </summary>
		public PLuckyRoulette ShallowCopy()
		{
			return (PLuckyRoulette)this.MemberwiseClone();
		}
		/// <summary>
		/// Builds an independent copy by writing this record to a fresh stream and reading it back
		/// into a new instance. The clone is given its own reward list object rather than sharing
		/// this one.
		/// </summary>
		public PLuckyRoulette DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinding is required because write leaves the position after the last byte. Without
			// it, read would begin at the end of the data instead of at the first field.
			stream.Position = 0;
			PLuckyRoulette clone = new PLuckyRoulette();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///单个奖励变化
	///</summary>
	[Serializable]
	public class PLuckyRouletteUpdate
	{
		///<summary>
		///类型id
		///</summary>
		public uint id;
		///<summary>
		///参考人数
		///</summary>
		public uint count;
		///<summary>
		///累计消耗
		///</summary>
		public uint sum;

		public PLuckyRouletteUpdate()
		{
		}
		/// <summary>
		/// Reads just three unsigned ints: id, then count, then sum. The same names appear on
		/// PLuckyRoulette, but this is a separate, shorter layout, so bytes written by one class
		/// cannot be read by the other.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,count);
			proto_util.writeUInt(msdata,sum);
		}
		public static void readLoop(MemoryStream msdata,List<PLuckyRouletteUpdate> p)
		{
			// As in the other loop readers, a count of zero or below leaves p unchanged.
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PLuckyRouletteUpdate code = new PLuckyRouletteUpdate();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PLuckyRouletteUpdate> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PLuckyRouletteUpdate code in p)
			{
				code.write(msdata);
			}
		}
		public PLuckyRouletteUpdate ShallowCopy()
		{
			// Every field is a value type, so this shallow copy is already fully independent of
			// the source instance.
			return (PLuckyRouletteUpdate)this.MemberwiseClone();
		}
		/// <summary>
		/// Gives the same field values as ShallowCopy, because nothing here is held by reference,
		/// but it reaches them through a stream round trip.
		/// </summary>
		public PLuckyRouletteUpdate DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PLuckyRouletteUpdate clone = new PLuckyRouletteUpdate();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///邮件附件类型
	///</summary>
	[Serializable]
	public class PMailAttach
	{
		///<summary>
		///物品id
		///</summary>
		public uint id;
		///<summary>
		///数量
		///</summary>
		public uint count;

		public PMailAttach()
		{
		}
		/// <summary>
		/// Two unsigned ints, id then count, are read with nothing between them, so a list of
		/// attachments is framed only by the count that readLoop reads.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,count);
		}
		public static void readLoop(MemoryStream msdata,List<PMailAttach> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMailAttach code = new PMailAttach();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMailAttach> p)
		{
			// An empty list writes a count of zero, which readLoop turns back into no added
			// entries.
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMailAttach code in p)
			{
				code.write(msdata);
			}
		}
		public PMailAttach ShallowCopy()
		{
			return (PMailAttach)this.MemberwiseClone();
		}
		public PMailAttach DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMailAttach clone = new PMailAttach();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///邮件其他类型
	///</summary>
	[Serializable]
	public class PMailOther
	{
		///<summary>
		///类型
		///</summary>
		public byte type;
		///<summary>
		///数据
		///</summary>
		public string data=string.Empty;

		public PMailOther()
		{
		}
		/// <summary>
		/// The type byte must be consumed before the data string, because the string starts at the
		/// position right after it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			data = proto_util.readString(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,type);
			proto_util.writeString(msdata,data);
		}
		public static void readLoop(MemoryStream msdata,List<PMailOther> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMailOther code = new PMailOther();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMailOther> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMailOther code in p)
			{
				code.write(msdata);
			}
		}
		public PMailOther ShallowCopy()
		{
			// type is a value and data is an immutable string, so sharing the string reference
			// cannot let one copy change the other's text. Reassigning data on one copy leaves the
			// other untouched.
			return (PMailOther)this.MemberwiseClone();
		}
		public PMailOther DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMailOther clone = new PMailOther();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///关系信息
	///</summary>
	public class PManageInfo
	{
		///<summary>
		///角色id
		///</summary>
		public uint roleId;
		///<summary>
		///名字
		///</summary>
		public string name=string.Empty;
		///<summary>
		///性别
		///</summary>
		public byte sex;
		///<summary>
		///天数
		///</summary>
		public ushort day;

		public PManageInfo()
		{
		}
		/// <summary>
		/// The order is roleId, name, sex, day. The string sits between the numeric parts, so
		/// readString must consume exactly what writeString produced for sex and day to line up.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			day = proto_util.readUShort(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,roleId);
			proto_util.writeString(msdata,name);
			proto_util.writeUByte(msdata,sex);
			proto_util.writeUShort(msdata,day);
		}
		public static void readLoop(MemoryStream msdata,List<PManageInfo> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PManageInfo code = new PManageInfo();
				code.read(msdata);
				p.Add(code);
			}
		}
		/// <summary>
		/// Records are written in list order and readLoop appends them in that same order, so
		/// positions in the list survive the round trip.
		/// </summary>
		public static void writeLoop(MemoryStream msdata,List<PManageInfo> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PManageInfo code in p)
			{
				code.write(msdata);
			}
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///场景小怪数据
	///</summary>
	[Serializable]
	public class PMapElem
	{
		///<summary>
		///场景唯一id
		///</summary>
		public uint id;
		///<summary>
		///场景小怪编号
		///</summary>
		public uint elemId;
		///<summary>
		///横坐标
		///</summary>
		public ushort x;
		///<summary>
		///纵坐标
		///</summary>
		public ushort y;

		public PMapElem()
		{
		}
		/// <summary>
		/// x and y are unsigned 16-bit values, so coordinates range from 0 to 65535 and cannot be
		/// negative.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			elemId = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,elemId);
			proto_util.writeUShort(msdata,x);
			proto_util.writeUShort(msdata,y);
		}
		public static void readLoop(MemoryStream msdata,List<PMapElem> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMapElem code = new PMapElem();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMapElem> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMapElem code in p)
			{
				code.write(msdata);
			}
		}
		public PMapElem ShallowCopy()
		{
			return (PMapElem)this.MemberwiseClone();
		}
		/// <summary>
		/// The round trip yields a new object with the same id, elemId, x and y. Because all four
		/// are value types, the result matches ShallowCopy.
		/// </summary>
		public PMapElem DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMapElem clone = new PMapElem();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///场景NPC数据
	///</summary>
	[Serializable]
	public class PMapNpc
	{
		///<summary>
		///场景唯一id
		///</summary>
		public uint id;
		///<summary>
		///场景NPC编号
		///</summary>
		public uint npcId;
		///<summary>
		///横坐标
		///</summary>
		public ushort x;
		///<summary>
		///纵坐标
		///</summary>
		public ushort y;
		///<summary>
		///进入第几次后有NPC
		///</summary>
		public byte enterNum;

		public PMapNpc()
		{
		}
		/// <summary>
		/// Shares the leading layout of PMapElem (id, number, x, y) and adds one trailing byte,
		/// enterNum. The two records therefore differ in length, and their lists cannot be read
		/// with each other's loop reader.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			npcId = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			// enterNum is a single unsigned byte, holding 0 to 255.
			enterNum = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,npcId);
			proto_util.writeUShort(msdata,x);
			proto_util.writeUShort(msdata,y);
			proto_util.writeUByte(msdata,enterNum);
		}
		public static void readLoop(MemoryStream msdata,List<PMapNpc> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMapNpc code = new PMapNpc();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMapNpc> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMapNpc code in p)
			{
				code.write(msdata);
			}
		}
		public PMapNpc ShallowCopy()
		{
			return (PMapNpc)this.MemberwiseClone();
		}
		public PMapNpc DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMapNpc clone = new PMapNpc();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///场景对象血量
	///</summary>
	[Serializable]
	public class PMapObjHp
	{
		///<summary>
		///对象guid
		///</summary>
		public ulong id;
		///<summary>
		///对象类型
		///</summary>
		public byte type;
		///<summary>
		///宠物编号
		///</summary>
		public uint petId;
		///<summary>
		///当前血量
		///</summary>
		public uint hp;
		///<summary>
		///满血量
		///</summary>
		public uint hpFull;
		///<summary>
		///是否是增长
		///</summary>
		public bool isInc;

		public PMapObjHp()
		{
		}
		/// <summary>
		/// id is read as an unsigned 64-bit value, wider than the 32-bit ids of the other records.
		/// It is followed by the type byte, petId, the two health values and finally the bool.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			type = proto_util.readUByte(msdata);
			petId = proto_util.readUInt(msdata);
			// Nothing here checks hp against hpFull; both are stored exactly as received.
			hp = proto_util.readUInt(msdata);
			hpFull = proto_util.readUInt(msdata);
			isInc = proto_util.readBool(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata,id);
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,petId);
			proto_util.writeUInt(msdata,hp);
			proto_util.writeUInt(msdata,hpFull);
			proto_util.writeBool(msdata,isInc);
		}
		public static void readLoop(MemoryStream msdata,List<PMapObjHp> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMapObjHp code = new PMapObjHp();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMapObjHp> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMapObjHp code in p)
			{
				code.write(msdata);
			}
		}
		public PMapObjHp ShallowCopy()
		{
			return (PMapObjHp)this.MemberwiseClone();
		}
		public PMapObjHp DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMapObjHp clone = new PMapObjHp();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///场景宠物数据
	///</summary>
	[Serializable]
	public class PMapPet
	{
		///<summary>
		///宠物编号
		///</summary>
		public uint id;
		///<summary>
		///模型
		///</summary>
		public uint modelId;
		///<summary>
		///名字
		///</summary>
		public string name=string.Empty;
		///<summary>
		///品质
		///</summary>
		public byte quality;
		///<summary>
		///当前血量
		///</summary>
		public uint hp;
		///<summary>
		///满血量
		///</summary>
		public uint hpFull;

		public PMapPet()
		{
		}
		/// <summary>
		/// The wire order is id, modelId, quality, hp, hpFull, name, which differs from the order
		/// the fields are declared in: name is declared third but read last. Read and write must
		/// follow this wire order, not the declaration order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			modelId = proto_util.readUInt(msdata);
			quality = proto_util.readUByte(msdata);
			hp = proto_util.readUInt(msdata);
			hpFull = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,modelId);
			proto_util.writeUByte(msdata,quality);
			proto_util.writeUInt(msdata,hp);
			proto_util.writeUInt(msdata,hpFull);
			// name is written last to mirror read. Moving it next to modelId to match the
			// declarations would misalign quality, hp and hpFull for the receiver.
			proto_util.writeString(msdata,name);
		}
		public static void readLoop(MemoryStream msdata,List<PMapPet> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMapPet code = new PMapPet();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMapPet> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMapPet code in p)
			{
				code.write(msdata);
			}
		}
		public PMapPet ShallowCopy()
		{
			// The name string is shared by reference, which cannot let one copy alter the other's
			// text because strings are immutable.
			return (PMapPet)this.MemberwiseClone();
		}
		public PMapPet DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMapPet clone = new PMapPet();
			clone.read(stream);
			return clone;
		}
	}
}
namespace PCustomDataType
{
	///<summary>
	///已学习印记信息
	///</summary>
	[Serializable]
	public class PMarks
	{
		///<summary>
		///位置
		///</summary>
		public byte pos;
		///<summary>
		///印记编号
		///</summary>
		public ushort markId;
		///<summary>
		///等级
		///</summary>
		public byte lvl;

		public PMarks()
		{
		}
		/// <summary>
		/// pos and lvl are single bytes placed around a 16-bit markId. For example, pos 2, markId
		/// 300, lvl 5 is read back as exactly those three values in that order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			markId = proto_util.readUShort(msdata);
			lvl = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,pos);
			proto_util.writeUShort(msdata,markId);
			proto_util.writeUByte(msdata,lvl);
		}
		/// <summary>
		/// p is never cleared, so a caller that reuses a list must empty it first, or the newly
		/// read marks are added after the old ones.
		/// </summary>
		public static void readLoop(MemoryStream msdata,List<PMarks> p)
		{
			int nCount = proto_util.readShort(msdata);
			for (int i=0;i<nCount;++i)
			{
				PMarks code = new PMarks();
				code.read(msdata);
				p.Add(code);
			}
		}
		public static void writeLoop(MemoryStream msdata,List<PMarks> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach (PMarks code in p)
			{
				code.write(msdata);
			}
		}
		public PMarks ShallowCopy()
		{
			return (PMarks)this.MemberwiseClone();
		}
		/// <summary>
		/// Copies only what write emits, which for this record is every field, so the clone matches
		/// ShallowCopy.
		/// </summary>
		public PMarks DeepCopy() 
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PMarks clone = new PMarks();
			clone.read(stream);
			return clone;
		}
	}
}
