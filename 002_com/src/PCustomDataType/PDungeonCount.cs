/*
 * Pairs a ushort group id with a byte count and serializes them in that order; lists of these
 * pairs are framed by a short count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	public class PDungeonCount
	{
		public ushort groupid;
		/// <summary>
		/// A byte, so values run from 0 to 255 and a larger number can't be stored here.
		/// </summary>
		public byte count;


		public void read(MemoryStream msdata)
		{
			groupid       = proto_util.readUShort( msdata );
			count         = proto_util.readUByte( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort( msdata, groupid );
			proto_util.writeUByte( msdata, count );
		}


		public static void readLoop(MemoryStream msdata, List<PDungeonCount> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDungeonCount v = new PDungeonCount();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDungeonCount> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDungeonCount v in p)
			{
				v.write( msdata );
			}
		}
	}
}
