/*
 * Carries one duel participant: id, job, name, winSeq, fight and credit. read and write use one
 * fixed order, with winSeq between name and fight, and must stay in step with each other. The
 * static loops frame lists with a short count, and DeepCopy round-trips through a stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDuelRoleInfo
	{
		public ulong id;
		public byte job;
		public string name = string.Empty;
		public ushort winSeq;
		public uint fight;
		public uint credit;


		public void read(MemoryStream msdata)
		{
			id            = proto_util.readULong( msdata );
			job           = proto_util.readUByte( msdata );
			// A string sits mid-record, so every field after it depends on readString consuming
			// exactly the bytes writeString produced.
			name          = proto_util.readString( msdata );
			winSeq        = proto_util.readUShort( msdata );
			fight         = proto_util.readUInt( msdata );
			credit        = proto_util.readUInt( msdata );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeULong( msdata, id );
			proto_util.writeUByte( msdata, job );
			proto_util.writeString( msdata, name );
			proto_util.writeUShort( msdata, winSeq );
			proto_util.writeUInt( msdata, fight );
			proto_util.writeUInt( msdata, credit );
		}


		public static void readLoop(MemoryStream msdata, List<PDuelRoleInfo> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDuelRoleInfo v = new PDuelRoleInfo();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDuelRoleInfo> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDuelRoleInfo v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDuelRoleInfo ShallowCopy()
		{
			// Shares only the name string, which can't be altered in place, so the copy is in
			// effect independent.
			return (PDuelRoleInfo)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDuelRoleInfo DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PDuelRoleInfo o = new PDuelRoleInfo();
			o.read( ms );
			return o;
		}
	}
}
