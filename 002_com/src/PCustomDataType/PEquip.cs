/*
 * Describes one equipment item: stren, refine and color bytes, a fight point, then gem and
 * attribute id lists, a list of PKeyValue wing attributes and a list of PMarks. read and write
 * take the scalars first and the four lists after them in one fixed order, each list through its
 * own loop helper. DeepCopy uses that pair to make a copy with its own lists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PEquip
	{
		public byte stren;
		public byte refine;
		public byte color;
		public uint fightPoint;
		public List<uint> gemList = new List<uint>();
		public List<uint> attrs = new List<uint>();
		public List<PKeyValue> wingAttr = new List<PKeyValue>();
		public List<PMarks> marks = new List<PMarks>();


		/// <summary>
		/// The four list reads run back to back, so a list whose helper consumes the wrong number
		/// of bytes shifts every list after it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			stren         = proto_util.readUByte( msdata );
			refine        = proto_util.readUByte( msdata );
			color         = proto_util.readUByte( msdata );
			fightPoint    = proto_util.readUInt( msdata );
			proto_util.readLoopUInt( msdata, gemList );
			proto_util.readLoopUInt( msdata, attrs );
			PKeyValue.readLoop( msdata, wingAttr );
			PMarks.readLoop( msdata, marks );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte( msdata, stren );
			proto_util.writeUByte( msdata, refine );
			proto_util.writeUByte( msdata, color );
			proto_util.writeUInt( msdata, fightPoint );
			proto_util.writeLoopUInt( msdata, gemList );
			proto_util.writeLoopUInt( msdata, attrs );
			PKeyValue.writeLoop( msdata, wingAttr );
			PMarks.writeLoop( msdata, marks );
		}


		public static void readLoop(MemoryStream msdata, List<PEquip> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PEquip v = new PEquip();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PEquip> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PEquip v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PEquip ShallowCopy()
		{
			// All four lists are shared with the copy, so adding a gem or mark to one item shows
			// up on the other.
			return (PEquip)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PEquip DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PEquip o = new PEquip();
			o.read( ms );
			return o;
		}
	}
}
