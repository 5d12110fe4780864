/*
 * Encodes a sublayer id followed by two single-byte fields, count and hasMain, read and written in
 * that order; lists of sublayers are framed by a short count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	public class PDungeonSublayer
	{
		public uint sublayerid;
		public byte count;
		/// <summary>
		/// Stored as a byte rather than a bool, so it goes on the wire as one unsigned byte with
		/// any value from 0 to 255.
		/// </summary>
		public byte hasMain;


		public void read(MemoryStream msdata)
		{
			sublayerid    = proto_util.readUInt( msdata );
			count         = proto_util.readUByte( msdata );
			hasMain       = proto_util.readUByte( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt( msdata, sublayerid );
			proto_util.writeUByte( msdata, count );
			proto_util.writeUByte( msdata, hasMain );
		}


		public static void readLoop(MemoryStream msdata, List<PDungeonSublayer> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDungeonSublayer v = new PDungeonSublayer();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDungeonSublayer> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDungeonSublayer v in p)
			{
				v.write( msdata );
			}
		}
	}
}
