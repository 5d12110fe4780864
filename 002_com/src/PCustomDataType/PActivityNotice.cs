/*
 * A notice record holding an order number and three strings, serialized as order, tag, title,
 * content, with list helpers and copying.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PActivityNotice
	{
		public ushort order;//公告序号
		/// <summary>
		/// The strings start empty rather than null, so a notice that is built in code and never
		/// filled still has values to write.
		/// </summary>
		public string tag = string.Empty;//公告标签(过滤用)
		public string title = string.Empty;//公告标题
		public string content = string.Empty;//公告内容
		public PActivityNotice(){}
		public void read(MemoryStream msdata){
			order = Proto.proto_util.readUShort(msdata);
			tag = Proto.proto_util.readString(msdata);
			title = Proto.proto_util.readString(msdata);
			content = Proto.proto_util.readString(msdata);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUShort(msdata,order);
			Proto.proto_util.writeString(msdata,tag);
			Proto.proto_util.writeString(msdata,title);
			Proto.proto_util.writeString(msdata,content);
		}
		
		public static void readLoop(MemoryStream msdata, List<PActivityNotice> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PActivityNotice item = new PActivityNotice();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PActivityNotice> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActivityNotice item in p) {
				item.write(msdata);
			}
		}
		/// <summary>
		/// The clone shares the strings, which does no harm because strings cannot be changed in
		/// place.
		/// </summary>
		public PActivityNotice ShallowCopy()
		{
			return (PActivityNotice)this.MemberwiseClone();
		}
		public PActivityNotice DeepCopy()
		{
			// Round-trips the record through a fresh stream: write fills it, the position goes
			// back to 0, and a new instance reads the same fields back.
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PActivityNotice r = new PActivityNotice();
			r.read(msdata);
			return r;
		}
	}
}
