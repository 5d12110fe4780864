/*
 * Links an equipment id to a mark id, stored as a uint and a ushort and serialized in that order.
 * Lists of links use the short-count framing, and both copy methods yield independent copies since
 * all fields are values.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PEquipMark
	{
		public uint equipId;
		public ushort markId;


		public void read(MemoryStream msdata)
		{
			equipId       = proto_util.readUInt( msdata );
			markId        = proto_util.readUShort( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt( msdata, equipId );
			proto_util.writeUShort( msdata, markId );
		}


		public static void readLoop(MemoryStream msdata, List<PEquipMark> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PEquipMark v = new PEquipMark();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PEquipMark> p)
		{
			// A count from 32768 to 65535 wraps to a negative value in this cast, so readLoop on
			// the other side would read nothing.
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PEquipMark v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PEquipMark ShallowCopy()
		{
			return (PEquipMark)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PEquipMark DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PEquipMark o = new PEquipMark();
			o.read( ms );
			return o;
		}
	}
}
