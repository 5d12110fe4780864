/*
 * Describes one treasure entry as a type byte, an id and a number, read and written in that order.
 * The loop methods carry lists behind a short count, and DeepCopy rebuilds an entry by writing it
 * to a stream and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDiggerTreasure
	{
		public byte type;
		public uint id;
		public uint num;


		public void read(MemoryStream msdata)
		{
			type          = proto_util.readUByte( msdata );
			id            = proto_util.readUInt( msdata );
			num           = proto_util.readUInt( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte( msdata, type );
			proto_util.writeUInt( msdata, id );
			proto_util.writeUInt( msdata, num );
		}


		public static void readLoop(MemoryStream msdata, List<PDiggerTreasure> p)
		{
			// An empty list on the wire is a count of zero, which leaves p unchanged.
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDiggerTreasure v = new PDiggerTreasure();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDiggerTreasure> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDiggerTreasure v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDiggerTreasure ShallowCopy()
		{
			return (PDiggerTreasure)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDiggerTreasure DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			// Rewinding is needed because write leaves the position after the last byte.
			ms.Position = 0;
			PDiggerTreasure o = new PDiggerTreasure();
			o.read( ms );
			return o;
		}
	}
}
