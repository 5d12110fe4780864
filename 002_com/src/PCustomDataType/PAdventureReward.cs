/*
 * A reward line made of a goods id and a byte num, read and written in that order, with list and
 * copy helpers in the same pattern as the other records.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PAdventureReward
	{
		public uint goodsId;
		/// <summary>
		/// Held in a single byte, so the value goes up to 255 at most.
		/// </summary>
		public byte num;
		public PAdventureReward(){}
		public void read(MemoryStream msdata){
			goodsId = Proto.proto_util.readUInt(msdata);
			num = Proto.proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUInt(msdata,goodsId);
			Proto.proto_util.writeUByte(msdata,num);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAdventureReward> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PAdventureReward item = new PAdventureReward();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PAdventureReward> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAdventureReward item in p) {
				item.write(msdata);
			}
		}
		public PAdventureReward ShallowCopy()
		{
			return (PAdventureReward)this.MemberwiseClone();
		}
		/// <summary>
		/// The copy is rebuilt from bytes written into a new stream, so it has the same goodsId and
		/// num but no link to the source.
		/// </summary>
		public PAdventureReward DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PAdventureReward r = new PAdventureReward();
			r.read(msdata);
			return r;
		}
	}
}
