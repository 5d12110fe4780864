/*
 * Holds one top-ranked duel entry: pos, id, name, win, lvl, job, fight and winSeq, read and
 * written in that order. Unlike PDuelRoleInfo, winSeq comes last here, after fight, so neither
 * type can decode the other's bytes. Lists use the short-count framing, and the copy methods
 * follow the same pattern as the other types.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDuelTop3
	{
		public byte pos;
		public ulong id;
		public string name = string.Empty;
		/// <summary>
		/// win, lvl and job are single bytes, so each holds only 0 to 255.
		/// </summary>
		public byte win;
		public byte lvl;
		public byte job;
		public uint fight;
		public ushort winSeq;


		public void read(MemoryStream msdata)
		{
			pos           = proto_util.readUByte( msdata );
			id            = proto_util.readULong( msdata );
			name          = proto_util.readString( msdata );
			win           = proto_util.readUByte( msdata );
			lvl           = proto_util.readUByte( msdata );
			job           = proto_util.readUByte( msdata );
			fight         = proto_util.readUInt( msdata );
			winSeq        = proto_util.readUShort( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte( msdata, pos );
			proto_util.writeULong( msdata, id );
			proto_util.writeString( msdata, name );
			proto_util.writeUByte( msdata, win );
			proto_util.writeUByte( msdata, lvl );
			proto_util.writeUByte( msdata, job );
			proto_util.writeUInt( msdata, fight );
			proto_util.writeUShort( msdata, winSeq );
		}


		public static void readLoop(MemoryStream msdata, List<PDuelTop3> p)
		{
			// A negative or zero count leaves p untouched; otherwise each entry is decoded in turn
			// from the current stream position.
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDuelTop3 v = new PDuelTop3();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDuelTop3> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDuelTop3 v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDuelTop3 ShallowCopy()
		{
			return (PDuelTop3)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDuelTop3 DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PDuelTop3 o = new PDuelTop3();
			o.read( ms );
			return o;
		}
	}
}
