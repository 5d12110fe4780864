/*
 * An achievement record that reads and writes its id, progress count and status in one fixed
 * order, with helpers for length-prefixed lists and for copying. read and write must list the
 * fields in the same order, because nothing on the wire marks where one field ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PAchieve
	{
		public ushort id;//成就Id
		public ushort times;//当前进度次数
		public byte status;//成就状态 0进行中, 1已完成未领取, 2已完成已领取
		public PAchieve(){}
		public void read(MemoryStream msdata){
			id = Proto.proto_util.readUShort(msdata);
			times = Proto.proto_util.readUShort(msdata);
			status = Proto.proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUShort(msdata,id);
			Proto.proto_util.writeUShort(msdata,times);
			Proto.proto_util.writeUByte(msdata,status);
		}
		
		/// <summary>
		/// Appends to p without clearing it; a count of 3 reads three id, times, status records
		/// back to back.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAchieve> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PAchieve item = new PAchieve();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PAchieve> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAchieve item in p) {
				item.write(msdata);
			}
		}
		public PAchieve ShallowCopy()
		{
			return (PAchieve)this.MemberwiseClone();
		}
		public PAchieve DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PAchieve r = new PAchieve();
			r.read(msdata);
			return r;
		}
	}
}
