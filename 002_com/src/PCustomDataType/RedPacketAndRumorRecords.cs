/*
 * Defines message records that write themselves to a MemoryStream and read themselves back through
 * the proto_util helpers. Each record's read takes its fields in exactly the order its write emits
 * them, so the two methods must change together or every later field shifts. readLoop and
 * writeLoop frame a list as a signed 16-bit count followed by that many records. DeepCopy writes a
 * record to a scratch stream and reads it back into a new instance. PResourceRob and PRumor hand
 * their list fields to the list helpers of other record types.
 */
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// The wire layout is set only by read and write: packetId, type, roleId, job, name, diam,
	/// recvState, time, money, then packetNum.
	/// </summary>
	[System.Serializable]
	public class PRecvRedPacket {
		public uint			packetId;
		public byte			type;									
		public ulong		roleId;									
		public byte			job;			
		public string		name = string.Empty;
		public uint			diam;									
		public byte			recvState;									
		public uint			time;									
		public uint			money;
		public ushort packetNum;
		/// <summary>
		/// Each read moves the stream position past its field, so several records can be read one
		/// after another from the same buffer.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			packetId = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			roleId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			diam = proto_util.readUInt(msdata);
			recvState = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
			money = proto_util.readUInt(msdata);
			packetNum = proto_util.readUShort(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUInt(msdata, packetId);
			proto_util.writeUByte(msdata, type);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, diam);
			proto_util.writeUByte(msdata, recvState);
			proto_util.writeUInt(msdata, time);
			proto_util.writeUInt(msdata, money);
			proto_util.writeUShort(msdata, packetNum);
		}

		/// <summary>
		/// Appends to p without clearing it, so entries already in the list stay. The count is a
		/// signed short: 0 or any negative value runs the loop zero times, and a count of 2 reads
		/// two new records in turn from the current position.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, List<PRecvRedPacket> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PRecvRedPacket value = new PRecvRedPacket();
				value.read(msdata);
				p.Add(value);
			}
		}

		/// <summary>
		/// The count is written as p.Count cast to short before the records, so this framing covers
		/// lists of 0 to 32767 entries, the range readLoop accepts.
		/// </summary>
		public static void writeLoop(System.IO.MemoryStream msdata, List<PRecvRedPacket> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PRecvRedPacket value in p) {
				value.write(msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone copies every field, and here they are all value types or a string, so
		/// the clone's fields can be reassigned without affecting the original.
		/// </summary>
		public PRecvRedPacket ShallowCopy() {
			return (PRecvRedPacket)this.MemberwiseClone();
		}

		/// <summary>
		/// write fills a new stream, and Position is reset to 0 so read starts at the first written
		/// byte rather than at the end. A fresh instance is then filled field by field.
		/// </summary>
		public PRecvRedPacket DeepCopy() {
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PRecvRedPacket packet = new PRecvRedPacket();
			packet.read(ms);
			return packet;
		}
	}
}
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// The wire layout is pos, chipId, chipNum, rewardGoods, rewardNum, then count.
	/// </summary>
	[System.Serializable]
	public class PRecycleItem {
		public byte			pos;									
		public uint			chipId;									
		public ushort		chipNum;									
		public uint			rewardGoods;									
		public ushort		rewardNum;
		public ushort count;
		/// <summary>
		/// The order must match write, so any new field needs the same position in both methods.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			pos = proto_util.readUByte(msdata);
			chipId = proto_util.readUInt(msdata);
			chipNum = proto_util.readUShort(msdata);
			rewardGoods = proto_util.readUInt(msdata);
			rewardNum = proto_util.readUShort(msdata);
			count = proto_util.readUShort(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, chipId);
			proto_util.writeUShort(msdata, chipNum);
			proto_util.writeUInt(msdata, rewardGoods);
			proto_util.writeUShort(msdata, rewardNum);
			proto_util.writeUShort(msdata, count);
		}

		/// <summary>
		/// Records are appended to p after any entries it already holds, one per count step.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, List<PRecycleItem> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PRecycleItem value = new PRecycleItem();
				value.read(msdata);
				p.Add(value);
			}
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PRecycleItem> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PRecycleItem value in p) {
				value.write(msdata);
			}
		}

		public PRecycleItem ShallowCopy() {
			return (PRecycleItem)this.MemberwiseClone();
		}

		/// <summary>
		/// Uses the same write, rewind and read round trip as the other records, yielding an
		/// instance built only from the encoded fields.
		/// </summary>
		public PRecycleItem DeepCopy() {
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PRecycleItem packet = new PRecycleItem();
			packet.read(ms);
			return packet;
		}
	}
}
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// The wire layout is roleId, name, job, lvl, sex, fightpoint, then vip. name is the only
	/// variable-length field, so the offsets of all later fields depend on it.
	/// </summary>
	[System.Serializable]
	public class PRelationApply {
		public ulong		roleId;
		public string		name = string.Empty;
		public byte			job;										
		public byte			lvl;										
		public byte			sex;										
		public uint			fightpoint;									
		public byte			vip;									
		/// <summary>
		/// The string is read second, so a mismatch in its encoding would misalign job, lvl, sex,
		/// fightpoint and vip.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			fightpoint = proto_util.readUInt(msdata);
			vip = proto_util.readUByte(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, lvl);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUInt(msdata, fightpoint);
			proto_util.writeUByte(msdata, vip);
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PRelationApply> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PRelationApply value = new PRelationApply();
				value.read(msdata);
				p.Add(value);
			}
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PRelationApply> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PRelationApply value in p) {
				value.write(msdata);
			}
		}

		public PRelationApply ShallowCopy() {
			return (PRelationApply)this.MemberwiseClone();
		}

		public PRelationApply DeepCopy() {
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PRelationApply packet = new PRelationApply();
			packet.read(ms);
			return packet;
		}
	}
}
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// Two byte fields are followed by three lists, and each list carries its own count framing
	/// from its helper.
	/// </summary>
	[System.Serializable]
	public class PResourceRob {
		public byte			id;									
		public byte			count;
		/// <summary>
		/// The lists are created here so a new instance can be filled by read and written by write
		/// without null checks.
		/// </summary>
		public List<uint>		resources = new List<uint>();
		public List<PKeyList>		needResource = new List<PKeyList>();
		public List<PKeyValue>		reward = new List<PKeyValue>();
		/// <summary>
		/// The order is id, count, resources, needResource, reward, mirroring write; each list
		/// helper consumes its own count before its entries.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			id = proto_util.readUByte(msdata);
			count = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, resources);
			PKeyList.readLoop(msdata, needResource);
			PKeyValue.readLoop(msdata, reward);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUByte(msdata, id);
			proto_util.writeUByte(msdata, count);
			proto_util.writeLoopUInt(msdata, resources);
			PKeyList.writeLoop(msdata, needResource);
			PKeyValue.writeLoop(msdata, reward);
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PResourceRob> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PResourceRob value = new PResourceRob();
				value.read(msdata);
				p.Add(value);
			}
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PResourceRob> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PResourceRob value in p) {
				value.write(msdata);
			}
		}

		/// <summary>
		/// The clone shares the three List instances with the original, so adding to or removing
		/// from a list through either object is seen by both.
		/// </summary>
		public PResourceRob ShallowCopy() {
			return (PResourceRob)this.MemberwiseClone();
		}

		/// <summary>
		/// The new instance's lists start empty from their initializers, so reading fills them only
		/// with the entries encoded from this record.
		/// </summary>
		public PResourceRob DeepCopy() {
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PResourceRob packet = new PResourceRob();
			packet.read(ms);
			return packet;
		}
	}
}
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// The whole record on the wire is just PString's list framing for element, with no other
	/// fields.
	/// </summary>
	[System.Serializable]
	public class PRumor {
		public List<PString>		element = new List<PString>();
		public void read(System.IO.MemoryStream msdata) {
			PString.readLoop(msdata, element);
		}

		public void write(System.IO.MemoryStream msdata) {
			PString.writeLoop(msdata, element);
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PRumor> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PRumor value = new PRumor();
				value.read(msdata);
				p.Add(value);
			}
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PRumor> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PRumor value in p) {
				value.write(msdata);
			}
		}

		/// <summary>
		/// The clone shares the element list with the original, so changes to that list through
		/// either object are visible to both.
		/// </summary>
		public PRumor ShallowCopy() {
			return (PRumor)this.MemberwiseClone();
		}

		/// <summary>
		/// The copy gets its own element list, filled from the encoded bytes, so later list edits
		/// stay separate.
		/// </summary>
		public PRumor DeepCopy() {
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PRumor packet = new PRumor();
			packet.read(ms);
			return packet;
		}
	}
}
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// The wire layout is two uints, id then num.
	/// </summary>
	[System.Serializable]
	public class PSeed {
		public uint			id;									
		public uint			num;									
		public void read(System.IO.MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, num);
		}

		/// <summary>
		/// Follows the same count-then-records framing as the other types and appends to p without
		/// clearing it.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, List<PSeed> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PSeed value = new PSeed();
				value.read(msdata);
				p.Add(value);
			}
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PSeed> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PSeed value in p) {
				value.write(msdata);
			}
		}

		/// <summary>
		/// Both fields are value types, so this clone is already fully separate from the original.
		/// </summary>
		public PSeed ShallowCopy() {
			return (PSeed)this.MemberwiseClone();
		}
	}
}
namespace PCustomDataType {
	using System.Collections.Generic;
	using Proto;

	/// <summary>
	/// The wire layout is packetId, type, money, packetNum, recvNum, then time. The fields shared
	/// with PRecvRedPacket sit at different positions, so the two layouts cannot be read with each
	/// other's methods.
	/// </summary>
	[System.Serializable]
	public class PSendRedPacket {
		public uint			packetId;
		public byte			type;
		public uint			money;
		public ushort packetNum;
		public ushort recvNum;
		public uint			time;
		/// <summary>
		/// recvNum sits between packetNum and time, so read and write must keep it there or time
		/// will be decoded from the wrong bytes.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			packetId = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			money = proto_util.readUInt(msdata);
			packetNum = proto_util.readUShort(msdata);
			recvNum = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUInt(msdata, packetId);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, money);
			proto_util.writeUShort(msdata, packetNum);
			proto_util.writeUShort(msdata, recvNum);
			proto_util.writeUInt(msdata, time);
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PSendRedPacket> p) {
			short length = proto_util.readShort(msdata);
			for(int i=0; i<length; i++) {
			    PSendRedPacket value = new PSendRedPacket();
				value.read(msdata);
				p.Add(value);
			}
		}

		/// <summary>
		/// The short count comes first, then each record in list order, which is the sequence
		/// readLoop rebuilds.
		/// </summary>
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSendRedPacket> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PSendRedPacket value in p) {
				value.write(msdata);
			}
		}

		public PSendRedPacket ShallowCopy() {
			return (PSendRedPacket)this.MemberwiseClone();
		}

		/// <summary>
		/// Rewinding to 0 after write lets read consume the bytes just produced. Every field is
		/// rebuilt from the encoding into the new instance.
		/// </summary>
		public PSendRedPacket DeepCopy() {
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSendRedPacket packet = new PSendRedPacket();
			packet.read(ms);
			return packet;
		}
	}
}
