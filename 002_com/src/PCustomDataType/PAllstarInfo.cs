/*
 * A group id followed by a length-prefixed list of byte values, read and written in that order,
 * with list helpers and copy methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PAllstarInfo
	{
		public uint groupid;//组ID
		public List<byte> info = new List<byte>();//每个组allstar获取信息
		public PAllstarInfo(){}
		public void read(MemoryStream msdata){
			groupid = Proto.proto_util.readUInt(msdata);
			// Appends into info, which starts empty; any values already in the list stay in front
			// of the ones read here.
			Proto.proto_util.readLoopUByte(msdata, info);
		}
		public void write(MemoryStream msdata){
			Proto.proto_util.writeUInt(msdata,groupid);
			Proto.proto_util.writeLoopUByte(msdata, info);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAllstarInfo> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				PAllstarInfo item = new PAllstarInfo();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PAllstarInfo> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAllstarInfo item in p) {
				item.write(msdata);
			}
		}
		/// <summary>
		/// The clone shares the info list with the original, while DeepCopy gives the copy a
		/// separate list.
		/// </summary>
		public PAllstarInfo ShallowCopy()
		{
			return (PAllstarInfo)this.MemberwiseClone();
		}
		public PAllstarInfo DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PAllstarInfo r = new PAllstarInfo();
			r.read(msdata);
			return r;
		}
	}
}
