/*
 * Pairs a uint id with a list of uint attributes and serializes them in that order. Lists of
 * entries are framed by a short count, ShallowCopy shares the attrs list, and DeepCopy gives a
 * copy with its own list by writing to and reading back from a stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PEquipAttrs
	{
		public uint id;
		public List<uint> attrs = new List<uint>();


		public void read(MemoryStream msdata)
		{
			id            = proto_util.readUInt( msdata );
			proto_util.readLoopUInt( msdata, attrs );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt( msdata, id );
			proto_util.writeLoopUInt( msdata, attrs );
		}


		public static void readLoop(MemoryStream msdata, List<PEquipAttrs> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PEquipAttrs v = new PEquipAttrs();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PEquipAttrs> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PEquipAttrs v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PEquipAttrs ShallowCopy()
		{
			return (PEquipAttrs)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PEquipAttrs DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			// Back to the start, so read decodes the id and list just written instead of finding
			// nothing ahead of the position.
			ms.Position = 0;
			PEquipAttrs o = new PEquipAttrs();
			o.read( ms );
			return o;
		}
	}
}
