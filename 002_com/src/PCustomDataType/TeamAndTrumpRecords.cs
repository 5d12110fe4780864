/*
 * Defines small records that move into and out of a MemoryStream through proto_util, each reading
 * and writing its fields in one fixed order so that what write emits, read takes back field for
 * field. A list of records travels as a short count followed by that many records; readLoop and
 * writeLoop handle this. The artifact types nest such lists inside themselves, so one read call
 * can walk several levels deep while all levels advance the same stream position. DeepCopy reuses
 * the read and write pair on a fresh stream, while ShallowCopy uses MemberwiseClone and so shares
 * any lists and strings. PTrump.read alone consults proto_util.IsChecksumValid first and returns
 * early when it is false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Wire order is id, index, vip, limit. The stream carries no field names, so read and write
	/// must keep this same order; moving one line in either breaks every record read after it.
	/// </summary>
	[Serializable]
	public class PSuperGiftLimit
	{
		public uint id;
		public byte index;
		public byte vip;
		public byte limit;

		public PSuperGiftLimit()
		{
		}

		/// <summary>
		/// Starts at the stream's current position and leaves it just after limit, so a caller such
		/// as readLoop can read the next record at once.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readUInt (msdata);
			this.index = proto_util.readUByte (msdata);
			this.vip = proto_util.readUByte (msdata);
			this.limit = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.id);
			proto_util.writeUByte (msdata, this.index);
			proto_util.writeUByte (msdata, this.vip);
			proto_util.writeUByte (msdata, this.limit);
		}

		/// <summary>
		/// Appends to p rather than replacing its contents, so a list that already holds items
		/// keeps them and gains _n more. The count is a signed short, so a count of zero or a
		/// negative count reads no records and leaves p unchanged.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PSuperGiftLimit> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PSuperGiftLimit data = new PSuperGiftLimit();
				data.read(msdata);
				p.Add(data);
			}
		}

		/// <summary>
		/// The count is cast to short, so p.Count must not exceed 32767 to be read back. For
		/// example, 40000 casts to -25536, and readLoop then reads no records. A null element
		/// throws when its write is called.
		/// </summary>
		public static void writeLoop (MemoryStream msdata, List<PSuperGiftLimit> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone copies each field, and all four are value types, so the clone shares
		/// nothing with this instance.
		/// </summary>
		public PSuperGiftLimit ShallowCopy()
		{
			return (PSuperGiftLimit)this.MemberwiseClone();
		}

		/// <summary>
		/// Write leaves Position at the end of the data, so Position is set back to 0 before the
		/// new object reads. Without that reset, read would start past the bytes just written.
		/// </summary>
		public PSuperGiftLimit DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PSuperGiftLimit dst = new PSuperGiftLimit();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// Wire order is id, then time. Both fields are value types, so ShallowCopy and DeepCopy give
	/// equally independent objects.
	/// </summary>
	[Serializable]
	public class PSysBuff
	{
		public ushort id;
		public uint time;

		public PSysBuff()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readUShort (msdata);
			this.time = proto_util.readUInt (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUShort (msdata, this.id);
			proto_util.writeUInt (msdata, this.time);
		}

		/// <summary>
		/// Like the other readLoop methods, this adds one new PSysBuff per counted record to the
		/// end of p. Each record starts where the previous one ended in msdata.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PSysBuff> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PSysBuff data = new PSysBuff();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PSysBuff> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PSysBuff ShallowCopy()
		{
			return (PSysBuff)this.MemberwiseClone();
		}

		public PSysBuff DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PSysBuff dst = new PSysBuff();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// id is a ulong and type a single byte. Write emits them in that order, and read expects the
	/// same order.
	/// </summary>
	[Serializable]
	public class PTarget
	{
		public ulong id;
		public byte type;

		public PTarget()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readULong (msdata);
			this.type = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, this.id);
			proto_util.writeUByte (msdata, this.type);
		}

		public static void readLoop (MemoryStream msdata, List<PTarget> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTarget data = new PTarget();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTarget> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTarget ShallowCopy()
		{
			return (PTarget)this.MemberwiseClone();
		}

		/// <summary>
		/// Writes this record, rewinds the stream, and reads into a new PTarget. The result is a
		/// separate instance holding whatever read decodes from the bytes write produced.
		/// </summary>
		public PTarget DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTarget dst = new PTarget();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// Wire order is id, type, n, sum. Read and write take n and sum as they come, with no check
	/// between them.
	/// </summary>
	[Serializable]
	public class PTaskTrack
	{
		public uint id;
		public byte type;
		public ushort n;
		public ushort sum;

		public PTaskTrack()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readUInt (msdata);
			this.type = proto_util.readUByte (msdata);
			this.n = proto_util.readUShort (msdata);
			this.sum = proto_util.readUShort (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.id);
			proto_util.writeUByte (msdata, this.type);
			proto_util.writeUShort (msdata, this.n);
			proto_util.writeUShort (msdata, this.sum);
		}

		/// <summary>
		/// Reads the short count once, then reads that many PTaskTrack records back to back.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PTaskTrack> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTaskTrack data = new PTaskTrack();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTaskTrack> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTaskTrack ShallowCopy()
		{
			return (PTaskTrack)this.MemberwiseClone();
		}

		public PTaskTrack DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTaskTrack dst = new PTaskTrack();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// useTimes, totalTimes and star are each a single byte, so each holds 0 to 255. Read and write
	/// apply no check between useTimes and totalTimes.
	/// </summary>
	[Serializable]
	public class PTeamDungeon
	{
		public uint id;
		public byte useTimes;
		public byte totalTimes;
		public byte star;

		public PTeamDungeon()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readUInt (msdata);
			this.useTimes = proto_util.readUByte (msdata);
			this.totalTimes = proto_util.readUByte (msdata);
			this.star = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.id);
			proto_util.writeUByte (msdata, this.useTimes);
			proto_util.writeUByte (msdata, this.totalTimes);
			proto_util.writeUByte (msdata, this.star);
		}

		public static void readLoop (MemoryStream msdata, List<PTeamDungeon> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTeamDungeon data = new PTeamDungeon();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTeamDungeon> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTeamDungeon ShallowCopy()
		{
			return (PTeamDungeon)this.MemberwiseClone();
		}

		public PTeamDungeon DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTeamDungeon dst = new PTeamDungeon();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// name starts as string.Empty rather than null, so a member built here and never read still
	/// holds a string to write.
	/// </summary>
	[Serializable]
	public class PTeamMember
	{
		public byte pos;
		public ulong id;
		public string name = string.Empty;
		public byte sex;
		public byte job;
		public byte lvl;
		public uint fight;
		public uint weaponId;
		public uint fashionId;
		public uint wing;
		public byte wingAwakeLevel;
		public byte weaponStar;
		public byte fashionStar;

		public PTeamMember()
		{
		}

		/// <summary>
		/// name sits between id and sex. Its length on the wire is decided by readString, so the
		/// position of every later field depends on it.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			this.pos = proto_util.readUByte (msdata);
			this.id = proto_util.readULong (msdata);
			this.name = proto_util.readString (msdata);
			this.sex = proto_util.readUByte (msdata);
			this.job = proto_util.readUByte (msdata);
			this.lvl = proto_util.readUByte (msdata);
			this.fight = proto_util.readUInt (msdata);
			this.weaponId = proto_util.readUInt (msdata);
			this.fashionId = proto_util.readUInt (msdata);
			this.wing = proto_util.readUInt (msdata);
			this.wingAwakeLevel = proto_util.readUByte (msdata);
			this.weaponStar = proto_util.readUByte (msdata);
			this.fashionStar = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, this.pos);
			proto_util.writeULong (msdata, this.id);
			proto_util.writeString (msdata, this.name);
			proto_util.writeUByte (msdata, this.sex);
			proto_util.writeUByte (msdata, this.job);
			proto_util.writeUByte (msdata, this.lvl);
			proto_util.writeUInt (msdata, this.fight);
			proto_util.writeUInt (msdata, this.weaponId);
			proto_util.writeUInt (msdata, this.fashionId);
			proto_util.writeUInt (msdata, this.wing);
			proto_util.writeUByte (msdata, this.wingAwakeLevel);
			proto_util.writeUByte (msdata, this.weaponStar);
			proto_util.writeUByte (msdata, this.fashionStar);
		}

		public static void readLoop (MemoryStream msdata, List<PTeamMember> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTeamMember data = new PTeamMember();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTeamMember> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		/// <summary>
		/// The clone shares the same name string. Strings are immutable, so changing one copy's
		/// name means assigning a new string, which leaves the other copy unaffected.
		/// </summary>
		public PTeamMember ShallowCopy()
		{
			return (PTeamMember)this.MemberwiseClone();
		}

		public PTeamMember DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTeamMember dst = new PTeamMember();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// id here is a byte, the narrowest id in this file, and lvl is a ushort. Wire order is id,
	/// lvl, exp, trumpId, fightPoint.
	/// </summary>
	[Serializable]
	public class PTiangong
	{
		public byte id;
		public ushort lvl;
		public uint exp;
		public uint trumpId;
		public uint fightPoint;

		public PTiangong()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readUByte (msdata);
			this.lvl = proto_util.readUShort (msdata);
			this.exp = proto_util.readUInt (msdata);
			this.trumpId = proto_util.readUInt (msdata);
			this.fightPoint = proto_util.readUInt (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, this.id);
			proto_util.writeUShort (msdata, this.lvl);
			proto_util.writeUInt (msdata, this.exp);
			proto_util.writeUInt (msdata, this.trumpId);
			proto_util.writeUInt (msdata, this.fightPoint);
		}

		public static void readLoop (MemoryStream msdata, List<PTiangong> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTiangong data = new PTiangong();
				data.read(msdata);
				p.Add(data);
			}
		}

		/// <summary>
		/// Emits the short count, then each PTiangong in list order. readLoop rebuilds them in that
		/// same order.
		/// </summary>
		public static void writeLoop (MemoryStream msdata, List<PTiangong> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTiangong ShallowCopy()
		{
			return (PTiangong)this.MemberwiseClone();
		}

		public PTiangong DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTiangong dst = new PTiangong();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// isActive goes through readBool and writeBool, placed after skillId on the wire.
	/// </summary>
	[Serializable]
	public class PTopSkill
	{
		public uint skillId;
		public bool isActive;

		public PTopSkill()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.skillId = proto_util.readUInt (msdata);
			this.isActive = proto_util.readBool (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.skillId);
			proto_util.writeBool (msdata, this.isActive);
		}

		public static void readLoop (MemoryStream msdata, List<PTopSkill> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTopSkill data = new PTopSkill();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTopSkill> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTopSkill ShallowCopy()
		{
			return (PTopSkill)this.MemberwiseClone();
		}

		public PTopSkill DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTopSkill dst = new PTopSkill();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// wave and waveSum are single bytes, taken after mapid. Read and write do not check that wave
	/// stays at or below waveSum.
	/// </summary>
	[Serializable]
	public class PTrialInfo
	{
		public uint mapid;
		public byte wave;
		public byte waveSum;

		public PTrialInfo()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.mapid = proto_util.readUInt (msdata);
			this.wave = proto_util.readUByte (msdata);
			this.waveSum = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.mapid);
			proto_util.writeUByte (msdata, this.wave);
			proto_util.writeUByte (msdata, this.waveSum);
		}

		public static void readLoop (MemoryStream msdata, List<PTrialInfo> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrialInfo data = new PTrialInfo();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrialInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTrialInfo ShallowCopy()
		{
			return (PTrialInfo)this.MemberwiseClone();
		}

		public PTrialInfo DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrialInfo dst = new PTrialInfo();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// The largest record here: scalar fields, two PKeyValue lists, more scalars, then a PTrumpMark
	/// list. Each list field starts empty, so a new PTrump has non-null lists to write.
	/// </summary>
	[Serializable]
	public class PTrump
	{
		public uint id;
		public uint trumpId;
		public string name = string.Empty;
		public ushort level;
		public uint exp;
		public uint star;
		public byte quality;
		public byte location;
		public uint talentSkill;
		public List<PKeyValue> normalSkill = new List<PKeyValue>();
		public List<PKeyValue> embedItems = new List<PKeyValue>();
		public ushort rentCount;
		public uint rentUnixtime;
		public string ownerName = string.Empty;
		public uint fightPoint;
		public ushort callMark;
		/// <summary>
		/// PTrumpMark.readLoop appends to this list. Reading into the same PTrump twice therefore
		/// leaves the marks of both reads.
		/// </summary>
		public List<PTrumpMark> mark = new List<PTrumpMark>();

		public PTrump()
		{
		}

		/// <summary>
		/// When proto_util.IsChecksumValid returns false, read returns before touching any field,
		/// so the instance keeps its prior values. For one just built by readLoop or DeepCopy, that
		/// means zeros, empty strings and empty lists. readLoop still adds such an instance to its
		/// list.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			if (!proto_util.IsChecksumValid (msdata))
				return;
			this.id = proto_util.readUInt (msdata);
			this.trumpId = proto_util.readUInt (msdata);
			this.name = proto_util.readString (msdata);
			this.level = proto_util.readUShort (msdata);
			this.exp = proto_util.readUInt (msdata);
			this.star = proto_util.readUInt (msdata);
			this.quality = proto_util.readUByte (msdata);
			this.location = proto_util.readUByte (msdata);
			this.talentSkill = proto_util.readUInt (msdata);
			// The two PKeyValue lists are read back to back, each with its own count, in the same
			// order write emits them.
			PKeyValue.readLoop(msdata, this.normalSkill);
			PKeyValue.readLoop(msdata, this.embedItems);
			this.rentCount = proto_util.readUShort (msdata);
			this.rentUnixtime = proto_util.readUInt (msdata);
			this.ownerName = proto_util.readString (msdata);
			this.fightPoint = proto_util.readUInt (msdata);
			this.callMark = proto_util.readUShort (msdata);
			// The mark list comes last, so its count follows callMark directly.
			PTrumpMark.readLoop(msdata, this.mark);
		}

		/// <summary>
		/// Emits the same fields in the same order that read takes after its checksum step,
		/// including each nested list with its own count.
		/// </summary>
		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.id);
			proto_util.writeUInt (msdata, this.trumpId);
			proto_util.writeString (msdata, this.name);
			proto_util.writeUShort (msdata, this.level);
			proto_util.writeUInt (msdata, this.exp);
			proto_util.writeUInt (msdata, this.star);
			proto_util.writeUByte (msdata, this.quality);
			proto_util.writeUByte (msdata, this.location);
			proto_util.writeUInt (msdata, this.talentSkill);
			PKeyValue.writeLoop(msdata, this.normalSkill);
			PKeyValue.writeLoop(msdata, this.embedItems);
			proto_util.writeUShort (msdata, this.rentCount);
			proto_util.writeUInt (msdata, this.rentUnixtime);
			proto_util.writeString (msdata, this.ownerName);
			proto_util.writeUInt (msdata, this.fightPoint);
			proto_util.writeUShort (msdata, this.callMark);
			PTrumpMark.writeLoop(msdata, this.mark);
		}

		public static void readLoop (MemoryStream msdata, List<PTrump> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrump data = new PTrump();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrump> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		/// <summary>
		/// The clone shares normalSkill, embedItems and mark with this instance. Adding to or
		/// removing from a list through either object shows in both.
		/// </summary>
		public PTrump ShallowCopy()
		{
			return (PTrump)this.MemberwiseClone();
		}

		/// <summary>
		/// Builds new lists by re-reading the written bytes, so the copy shares no list with this
		/// instance. The read passes through the same checksum step as any other PTrump read.
		/// </summary>
		public PTrump DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrump dst = new PTrump();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// One mark inside PTrump.mark, with wire order pos, markId, lvl. markId is a ushort and the
	/// other two fields are single bytes.
	/// </summary>
	[Serializable]
	public class PTrumpMark
	{
		public byte pos;
		public ushort markId;
		public byte lvl;

		public PTrumpMark()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.pos = proto_util.readUByte (msdata);
			this.markId = proto_util.readUShort (msdata);
			this.lvl = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, this.pos);
			proto_util.writeUShort (msdata, this.markId);
			proto_util.writeUByte (msdata, this.lvl);
		}

		public static void readLoop (MemoryStream msdata, List<PTrumpMark> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrumpMark data = new PTrumpMark();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrumpMark> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTrumpMark ShallowCopy()
		{
			return (PTrumpMark)this.MemberwiseClone();
		}

		public PTrumpMark DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrumpMark dst = new PTrumpMark();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// After group and set, the PActiveTrump list goes through that type's own readLoop and
	/// writeLoop.
	/// </summary>
	[Serializable]
	public class PTrumpSet
	{
		public byte group;
		public byte set;
		public List<PActiveTrump> list = new List<PActiveTrump>();

		public PTrumpSet()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.group = proto_util.readUByte (msdata);
			this.set = proto_util.readUByte (msdata);
			PActiveTrump.readLoop(msdata, this.list);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, this.group);
			proto_util.writeUByte (msdata, this.set);
			PActiveTrump.writeLoop(msdata, this.list);
		}

		public static void readLoop (MemoryStream msdata, List<PTrumpSet> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrumpSet data = new PTrumpSet();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrumpSet> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		/// <summary>
		/// The clone shares list with this instance. Use DeepCopy when the copy's list must change
		/// independently.
		/// </summary>
		public PTrumpSet ShallowCopy()
		{
			return (PTrumpSet)this.MemberwiseClone();
		}

		public PTrumpSet DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrumpSet dst = new PTrumpSet();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// hp sits between set and list on the wire. Each PTrump in list is read through PTrump.read,
	/// so every nested artifact passes its own checksum step.
	/// </summary>
	[Serializable]
	public class PTrumpSetInfo
	{
		public byte group;
		public byte set;
		public uint hp;
		public List<PTrump> list = new List<PTrump>();

		public PTrumpSetInfo()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.group = proto_util.readUByte (msdata);
			this.set = proto_util.readUByte (msdata);
			this.hp = proto_util.readUInt (msdata);
			// An artifact that fails its checksum is still appended here with default values. The
			// count of list therefore always matches the count read from the stream.
			PTrump.readLoop(msdata, this.list);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, this.group);
			proto_util.writeUByte (msdata, this.set);
			proto_util.writeUInt (msdata, this.hp);
			PTrump.writeLoop(msdata, this.list);
		}

		public static void readLoop (MemoryStream msdata, List<PTrumpSetInfo> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrumpSetInfo data = new PTrumpSetInfo();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrumpSetInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		/// <summary>
		/// Shares the PTrump list and the PTrump objects in it. Only DeepCopy gives new artifacts
		/// with their own nested lists.
		/// </summary>
		public PTrumpSetInfo ShallowCopy()
		{
			return (PTrumpSetInfo)this.MemberwiseClone();
		}

		public PTrumpSetInfo DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrumpSetInfo dst = new PTrumpSetInfo();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// Same layout as PTrumpSet, but list holds PTrumpSnapshot records instead of PActiveTrump.
	/// </summary>
	[Serializable]
	public class PTrumpSetSnapshot
	{
		public byte group;
		public byte set;
		public List<PTrumpSnapshot> list = new List<PTrumpSnapshot>();

		public PTrumpSetSnapshot()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.group = proto_util.readUByte (msdata);
			this.set = proto_util.readUByte (msdata);
			PTrumpSnapshot.readLoop(msdata, this.list);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, this.group);
			proto_util.writeUByte (msdata, this.set);
			PTrumpSnapshot.writeLoop(msdata, this.list);
		}

		public static void readLoop (MemoryStream msdata, List<PTrumpSetSnapshot> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrumpSetSnapshot data = new PTrumpSetSnapshot();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrumpSetSnapshot> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTrumpSetSnapshot ShallowCopy()
		{
			return (PTrumpSetSnapshot)this.MemberwiseClone();
		}

		public PTrumpSetSnapshot DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrumpSetSnapshot dst = new PTrumpSetSnapshot();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// A reduced artifact record with no name, no lists and no checksum step. pos is a byte, taken
	/// after quality.
	/// </summary>
	[Serializable]
	public class PTrumpSnapshot
	{
		public uint id;
		public uint trumpId;
		public ushort level;
		public uint star;
		public byte quality;
		public byte pos;
		public uint fightPoint;

		public PTrumpSnapshot()
		{
		}

		public void read (MemoryStream msdata)
		{
			this.id = proto_util.readUInt (msdata);
			this.trumpId = proto_util.readUInt (msdata);
			this.level = proto_util.readUShort (msdata);
			this.star = proto_util.readUInt (msdata);
			this.quality = proto_util.readUByte (msdata);
			this.pos = proto_util.readUByte (msdata);
			this.fightPoint = proto_util.readUInt (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, this.id);
			proto_util.writeUInt (msdata, this.trumpId);
			proto_util.writeUShort (msdata, this.level);
			proto_util.writeUInt (msdata, this.star);
			proto_util.writeUByte (msdata, this.quality);
			proto_util.writeUByte (msdata, this.pos);
			proto_util.writeUInt (msdata, this.fightPoint);
		}

		/// <summary>
		/// Each snapshot has a fixed number of fields and no strings, so each one takes the same
		/// number of bytes on the wire.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PTrumpSnapshot> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PTrumpSnapshot data = new PTrumpSnapshot();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PTrumpSnapshot> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		public PTrumpSnapshot ShallowCopy()
		{
			return (PTrumpSnapshot)this.MemberwiseClone();
		}

		public PTrumpSnapshot DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PTrumpSnapshot dst = new PTrumpSnapshot();
			dst.read(msdata);
			return dst;
		}
	}

	/// <summary>
	/// Pairs a ulong key with a string val. Nothing here keeps keys unique, so readLoop keeps
	/// duplicate keys in stream order.
	/// </summary>
	[Serializable]
	public class PUint64String
	{
		public ulong key;
		public string val = string.Empty;

		public PUint64String()
		{
		}

		/// <summary>
		/// key comes first, then val. The length of val is decided by readString, so it alone
		/// decides where the next record starts.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			this.key = proto_util.readULong (msdata);
			this.val = proto_util.readString (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, this.key);
			proto_util.writeString (msdata, this.val);
		}

		public static void readLoop (MemoryStream msdata, List<PUint64String> p)
		{
			int _n = proto_util.readShort(msdata);
			for (int i = 0; i < _n; i++)
			{
				PUint64String data = new PUint64String();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PUint64String> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}

		/// <summary>
		/// The clone shares the val string. Since strings are immutable, later assignments to
		/// either copy do not affect the other.
		/// </summary>
		public PUint64String ShallowCopy()
		{
			return (PUint64String)this.MemberwiseClone();
		}

		public PUint64String DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;

			PUint64String dst = new PUint64String();
			dst.read(msdata);
			return dst;
		}
	}
}
