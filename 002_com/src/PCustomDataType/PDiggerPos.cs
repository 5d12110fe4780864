/*
 * Encodes a map id, an x and y position and a goods value as four fixed fields, read and written
 * in the same order. Lists of positions are framed by a short count, and the copy methods give
 * either a memberwise copy or a stream round-trip copy.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDiggerPos
	{
		public uint mapId;
		public ushort x;
		public ushort y;
		public uint goods;


		public void read(MemoryStream msdata)
		{
			mapId         = proto_util.readUInt( msdata );
			x             = proto_util.readUShort( msdata );
			y             = proto_util.readUShort( msdata );
			goods         = proto_util.readUInt( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt( msdata, mapId );
			proto_util.writeUShort( msdata, x );
			proto_util.writeUShort( msdata, y );
			proto_util.writeUInt( msdata, goods );
		}


		public static void readLoop(MemoryStream msdata, List<PDiggerPos> p)
		{
			// A count of 3 reads three four-field entries and appends them to p in stream order.
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDiggerPos v = new PDiggerPos();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDiggerPos> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDiggerPos v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDiggerPos ShallowCopy()
		{
			// Every field is a value type, so this copy already stands apart from the original.
			return (PDiggerPos)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDiggerPos DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PDiggerPos o = new PDiggerPos();
			o.read( ms );
			return o;
		}
	}
}
