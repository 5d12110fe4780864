/*
 * A pet entry of five numeric fields with paired read and write, list helpers and two copy
 * methods. read, write and DeepCopy all depend on the field order petId, modelId, quality, hp,
 * hpFull.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PActivePet
	{
		public uint petId;
		public uint modelId;
		public byte quality;
		public uint hp;
		public uint hpFull;
		public PActivePet(){}
		public void read(MemoryStream msdata){
			petId = Proto.proto_util.readUInt(msdata);
			modelId = Proto.proto_util.readUInt(msdata);
			quality = Proto.proto_util.readUByte(msdata);
			hp = Proto.proto_util.readUInt(msdata);
			hpFull = Proto.proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUInt(msdata,petId);
			Proto.proto_util.writeUInt(msdata,modelId);
			Proto.proto_util.writeUByte(msdata,quality);
			Proto.proto_util.writeUInt(msdata,hp);
			Proto.proto_util.writeUInt(msdata,hpFull);
		}
		
		public static void readLoop(MemoryStream msdata, List<PActivePet> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PActivePet item = new PActivePet();
				item.read(msdata);
				p.Add(item);
			}
		}
		/// <summary>
		/// The count is cast to short, so a list longer than 32767 would wrap to a negative count,
		/// and readLoop would then read no items.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PActivePet> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActivePet item in p) {
				item.write(msdata);
			}
		}
		public PActivePet ShallowCopy()
		{
			return (PActivePet)this.MemberwiseClone();
		}
		public PActivePet DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			// The reset is needed because write leaves the position at the end; without it read
			// would start past the data.
			msdata.Position = 0;
			PActivePet r = new PActivePet();
			r.read(msdata);
			return r;
		}
	}
}
