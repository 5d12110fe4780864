/*
 * An adventure entry that combines the adventure state, the role's identity and guild, and a
 * nested list of trump snapshots. read and write walk the fields in the same order and end with
 * the trumps list, which PTrumpSetSnapshot encodes itself through its own length-prefixed loop.
 * The two copy methods differ only in how they treat that list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PAdventureInfo
	{
		public uint adventureId;//冒险ID
		public byte status;//AdventureFightStatus
		public byte rewardState;//AdventureRewardStatus
		public ulong roleId;
		public ushort level;
		public byte job;
		public byte sex;
		public string name = string.Empty;
		public uint guildId;
		public string guildName = string.Empty;
		/// <summary>
		/// The list starts empty so read can append into it directly; an instance that is reused
		/// keeps its old entries.
		/// </summary>
		public List<PTrumpSetSnapshot> trumps = new List<PTrumpSetSnapshot>();//幻兽参战队列
		public PAdventureInfo(){}
		public void read(MemoryStream msdata){
			adventureId = Proto.proto_util.readUInt(msdata);
			status = Proto.proto_util.readUByte(msdata);
			rewardState = Proto.proto_util.readUByte(msdata);
			roleId = Proto.proto_util.readULong(msdata);
			level = Proto.proto_util.readUShort(msdata);
			job = Proto.proto_util.readUByte(msdata);
			sex = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			guildId = Proto.proto_util.readUInt(msdata);
			guildName = Proto.proto_util.readString(msdata);
			PTrumpSetSnapshot.readLoop(msdata, trumps);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUInt(msdata,adventureId);
			Proto.proto_util.writeUByte(msdata,status);
			Proto.proto_util.writeUByte(msdata,rewardState);
			Proto.proto_util.writeULong(msdata,roleId);
			Proto.proto_util.writeUShort(msdata,level);
			Proto.proto_util.writeUByte(msdata,job);
			Proto.proto_util.writeUByte(msdata,sex);
			Proto.proto_util.writeString(msdata,name);
			Proto.proto_util.writeUInt(msdata,guildId);
			Proto.proto_util.writeString(msdata,guildName);
			PTrumpSetSnapshot.writeLoop(msdata, trumps);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAdventureInfo> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PAdventureInfo item = new PAdventureInfo();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PAdventureInfo> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAdventureInfo item in p) {
				item.write(msdata);
			}
		}
		/// <summary>
		/// MemberwiseClone copies the trumps reference, so the copy and the original share one
		/// list, and adding to either shows in both.
		/// </summary>
		public PAdventureInfo ShallowCopy()
		{
			return (PAdventureInfo)this.MemberwiseClone();
		}
		/// <summary>
		/// Goes through write and read, so the copy gets its own trumps list filled with newly read
		/// snapshots.
		/// </summary>
		public PAdventureInfo DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PAdventureInfo r = new PAdventureInfo();
			r.read(msdata);
			return r;
		}
	}
}
