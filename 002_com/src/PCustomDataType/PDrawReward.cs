/*
 * Pairs a goods id with a number for one reward, both written as uint in the same order read
 * expects them. Lists of rewards are framed by a short count, and DeepCopy makes a copy by a
 * stream round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDrawReward
	{
		public uint goodsId;
		public uint num;


		public void read(MemoryStream msdata)
		{
			goodsId       = proto_util.readUInt( msdata );
			num           = proto_util.readUInt( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt( msdata, goodsId );
			proto_util.writeUInt( msdata, num );
		}


		/// <summary>
		/// Entries are appended after whatever p already holds, so a list that already contains
		/// rewards keeps them ahead of the decoded ones.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PDrawReward> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDrawReward v = new PDrawReward();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDrawReward> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDrawReward v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDrawReward ShallowCopy()
		{
			return (PDrawReward)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDrawReward DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PDrawReward o = new PDrawReward();
			o.read( ms );
			return o;
		}
	}
}
