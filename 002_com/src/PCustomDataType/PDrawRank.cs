/*
 * Holds one ranking row: a position byte, a name and a diam value, serialized in that order. Lists
 * of rows use the shared short-count framing, and DeepCopy copies a row through a stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDrawRank
	{
		public byte pos;
		/// <summary>
		/// Starts as an empty string so a new, unread row still has a name to write.
		/// </summary>
		public string name = string.Empty;
		public uint diam;


		public void read(MemoryStream msdata)
		{
			pos           = proto_util.readUByte( msdata );
			name          = proto_util.readString( msdata );
			diam          = proto_util.readUInt( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte( msdata, pos );
			proto_util.writeString( msdata, name );
			proto_util.writeUInt( msdata, diam );
		}


		public static void readLoop(MemoryStream msdata, List<PDrawRank> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDrawRank v = new PDrawRank();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDrawRank> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDrawRank v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDrawRank ShallowCopy()
		{
			// name is the only reference field; strings can't be changed in place, so the copy
			// behaves as independent.
			return (PDrawRank)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDrawRank DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PDrawRank o = new PDrawRank();
			o.read( ms );
			return o;
		}
	}
}
