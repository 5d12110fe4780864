/*
 * A two-field record of a one-byte flag and an id, read and written in that order, with list
 * helpers and copying.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PActiveTrump
	{
		public byte self;//0是自己出战的
		public uint id;//幻兽id
		public PActiveTrump(){}
		public void read(MemoryStream msdata){
			self = Proto.proto_util.readUByte(msdata);
			id = Proto.proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUByte(msdata,self);
			Proto.proto_util.writeUInt(msdata,id);
		}
		
		public static void readLoop(MemoryStream msdata, List<PActiveTrump> p){
			// A zero or negative count leaves p unchanged, because the loop body never runs.
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PActiveTrump item = new PActiveTrump();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PActiveTrump> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActiveTrump item in p) {
				item.write(msdata);
			}
		}
		/// <summary>
		/// Every field is a value type, so the shallow copy is already fully independent of the
		/// source.
		/// </summary>
		public PActiveTrump ShallowCopy()
		{
			return (PActiveTrump)this.MemberwiseClone();
		}
		public PActiveTrump DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PActiveTrump r = new PActiveTrump();
			r.read(msdata);
			return r;
		}
	}
}
