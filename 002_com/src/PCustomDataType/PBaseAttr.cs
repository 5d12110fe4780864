/*
 * A block of 32 unsigned combat attributes. read fills them from the stream only after a validity
 * check passes, and write emits them in the same order. The list helpers and copies follow the
 * shared record pattern, so every item in a list and every deep copy goes through that same check.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PBaseAttr
	{
		/// <summary>
		/// Current and full values are separate fields, and nothing in this class keeps hpCur at or
		/// below hpFull, or mpCur at or below mpFull.
		/// </summary>
		public uint hpCur;
		public uint hpFull;
		public uint mpCur;
		public uint mpFull;
		public uint att;//攻击力
		public uint def;//防御力
		public uint hit;//命中
		public uint dodge;//闪避
		public uint crit;//暴击
		public uint flex;//抗暴
		public uint hurtRe;//附加伤害
		public uint defRe;//伤害减免
		public uint hurt;//伤害
		/// <summary>
		/// The attack and defense element groups both run Fire, Gold, Wood, Water, Earth, while the
		/// hurtRatio group below runs Gold, Wood, Water, Fire, Earth. The wire order is the
		/// declaration order used in read and write, so no group may be re-sorted to match another.
		/// </summary>
		public uint attFire;
		public uint attGold;
		public uint attWood;
		public uint attWater;
		public uint attEarth;
		public uint defFire;
		public uint defGold;
		public uint defWood;
		public uint defWater;
		public uint defEarth;
		public uint hurtRatioGold;
		public uint hurtRatioWood;
		public uint hurtRatioWater;
		public uint hurtRatioFire;
		public uint hurtRatioEarth;
		public uint speed;//速度
		public uint attSpeed;//攻速
		public uint fightPoint;
		/// <summary>
		/// The overall hurtRatio sits last, after fightPoint and apart from the per-element ratios.
		/// </summary>
		public uint hurtRatio;
		public PBaseAttr(){}
		public void read(MemoryStream msdata){
			// When the check fails, read returns before touching any field, so a fresh instance
			// keeps all 32 values at zero.
			if (!Proto.proto_util.IsChecksumValid(msdata)) {
				return;
			}
			// Each field consumes the next value in the stream, so swapping two lines here would
			// quietly move values between attributes without raising any error.
			hpCur = Proto.proto_util.readUInt(msdata);
			hpFull = Proto.proto_util.readUInt(msdata);
			mpCur = Proto.proto_util.readUInt(msdata);
			mpFull = Proto.proto_util.readUInt(msdata);
			att = Proto.proto_util.readUInt(msdata);
			def = Proto.proto_util.readUInt(msdata);
			hit = Proto.proto_util.readUInt(msdata);
			dodge = Proto.proto_util.readUInt(msdata);
			crit = Proto.proto_util.readUInt(msdata);
			flex = Proto.proto_util.readUInt(msdata);
			hurtRe = Proto.proto_util.readUInt(msdata);
			defRe = Proto.proto_util.readUInt(msdata);
			hurt = Proto.proto_util.readUInt(msdata);
			attFire = Proto.proto_util.readUInt(msdata);
			attGold = Proto.proto_util.readUInt(msdata);
			attWood = Proto.proto_util.readUInt(msdata);
			attWater = Proto.proto_util.readUInt(msdata);
			attEarth = Proto.proto_util.readUInt(msdata);
			defFire = Proto.proto_util.readUInt(msdata);
			defGold = Proto.proto_util.readUInt(msdata);
			defWood = Proto.proto_util.readUInt(msdata);
			defWater = Proto.proto_util.readUInt(msdata);
			defEarth = Proto.proto_util.readUInt(msdata);
			hurtRatioGold = Proto.proto_util.readUInt(msdata);
			hurtRatioWood = Proto.proto_util.readUInt(msdata);
			hurtRatioWater = Proto.proto_util.readUInt(msdata);
			hurtRatioFire = Proto.proto_util.readUInt(msdata);
			hurtRatioEarth = Proto.proto_util.readUInt(msdata);
			speed = Proto.proto_util.readUInt(msdata);
			attSpeed = Proto.proto_util.readUInt(msdata);
			fightPoint = Proto.proto_util.readUInt(msdata);
			hurtRatio = Proto.proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata){
			// Must stay line for line in step with read, so a new attribute has to be added to
			// both at the same position.
			Proto.proto_util.writeUInt(msdata,hpCur);
			Proto.proto_util.writeUInt(msdata,hpFull);
			Proto.proto_util.writeUInt(msdata,mpCur);
			Proto.proto_util.writeUInt(msdata,mpFull);
			Proto.proto_util.writeUInt(msdata,att);
			Proto.proto_util.writeUInt(msdata,def);
			Proto.proto_util.writeUInt(msdata,hit);
			Proto.proto_util.writeUInt(msdata,dodge);
			Proto.proto_util.writeUInt(msdata,crit);
			Proto.proto_util.writeUInt(msdata,flex);
			Proto.proto_util.writeUInt(msdata,hurtRe);
			Proto.proto_util.writeUInt(msdata,defRe);
			Proto.proto_util.writeUInt(msdata,hurt);
			Proto.proto_util.writeUInt(msdata,attFire);
			Proto.proto_util.writeUInt(msdata,attGold);
			Proto.proto_util.writeUInt(msdata,attWood);
			Proto.proto_util.writeUInt(msdata,attWater);
			Proto.proto_util.writeUInt(msdata,attEarth);
			Proto.proto_util.writeUInt(msdata,defFire);
			Proto.proto_util.writeUInt(msdata,defGold);
			Proto.proto_util.writeUInt(msdata,defWood);
			Proto.proto_util.writeUInt(msdata,defWater);
			Proto.proto_util.writeUInt(msdata,defEarth);
			Proto.proto_util.writeUInt(msdata,hurtRatioGold);
			Proto.proto_util.writeUInt(msdata,hurtRatioWood);
			Proto.proto_util.writeUInt(msdata,hurtRatioWater);
			Proto.proto_util.writeUInt(msdata,hurtRatioFire);
			Proto.proto_util.writeUInt(msdata,hurtRatioEarth);
			Proto.proto_util.writeUInt(msdata,speed);
			Proto.proto_util.writeUInt(msdata,attSpeed);
			Proto.proto_util.writeUInt(msdata,fightPoint);
			Proto.proto_util.writeUInt(msdata,hurtRatio);
		}
		
		public static void readLoop(MemoryStream msdata, List<PBaseAttr> p){
			int len = Proto.proto_util.readShort(msdata);
			for(int i = 0; i < len; i++){
				// The item is added even when its read stopped at the check, so the list length
				// always equals the count that was read.
				PBaseAttr item = new PBaseAttr();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PBaseAttr> p){
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBaseAttr item in p) {
				item.write(msdata);
			}
		}
		public PBaseAttr ShallowCopy()
		{
			return (PBaseAttr)this.MemberwiseClone();
		}
		public PBaseAttr DeepCopy()
		{
			MemoryStream msdata = new MemoryStream();
			write(msdata);
			msdata.Position = 0;
			PBaseAttr r = new PBaseAttr();
			r.read(msdata);
			return r;
		}
	}
}
