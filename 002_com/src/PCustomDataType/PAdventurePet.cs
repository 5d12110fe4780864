/*
 * A pet's id and hpRate as a two-field record, read and written in that order, with list helpers
 * and copy methods built on the same pair.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PAdventurePet
	{
		public uint id;
		public uint hpRate;
		public PAdventurePet(){}
		public void read(MemoryStream msdata){
			id = Proto.proto_util.readUInt(msdata);
			hpRate = Proto.proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUInt(msdata,id);
			Proto.proto_util.writeUInt(msdata,hpRate);
		}
		
		/// <summary>
		/// Reads a count and then that many pairs; for a count of 2 the stream after it holds id,
		/// hpRate, id, hpRate.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAdventurePet> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PAdventurePet item = new PAdventurePet();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PAdventurePet> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAdventurePet item in p) {
				item.write(msdata);
			}
		}
		public PAdventurePet ShallowCopy()
		{
			return (PAdventurePet)this.MemberwiseClone();
		}
		public PAdventurePet DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PAdventurePet r = new PAdventurePet();
			r.read(msdata);
			return r;
		}
	}
}
