/*
 * Holds a layer id followed by a uint list, info, and serializes them in that order; lists of
 * layers are framed by a short count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	public class PDungeonLayer
	{
		public uint layerid;
		public List<uint> info = new List<uint>();


		public void read(MemoryStream msdata)
		{
			layerid       = proto_util.readUInt( msdata );
			proto_util.readLoopUInt( msdata, info );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt( msdata, layerid );
			proto_util.writeLoopUInt( msdata, info );
		}


		public static void readLoop(MemoryStream msdata, List<PDungeonLayer> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				// Each layer gets its own new instance, so info lists are never shared between
				// decoded layers.
				PDungeonLayer v = new PDungeonLayer();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDungeonLayer> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDungeonLayer v in p)
			{
				v.write( msdata );
			}
		}
	}
}
