/*
 * Holds a fuller teammate record for the protocol: id, a map position, a nested PBaseAttr block,
 * skill ids, equipment look and trump set info. read and write handle the fields in the same
 * order, handing role to PBaseAttr's own read and write and the lists to their loop helpers, so
 * the nested layouts must stay in step as well. DeepCopy round-trips the whole record through a
 * stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDefendTeammateAllInfo
	{
		public ulong roleId;
		public ushort posX;
		public ushort posY;
		/// <summary>
		/// Created up front because read fills it in place through role.read; setting role to null
		/// would make read and write throw.
		/// </summary>
		public PBaseAttr role = new PBaseAttr();
		public List<uint> skills = new List<uint>();
		public uint weapon;
		public uint fashion;
		public byte weaponStar;
		public byte fashionStar;
		public uint wing;
		public byte wingAwakeLevel;
		public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();


		public void read(MemoryStream msdata)
		{
			roleId        = proto_util.readULong( msdata );
			posX          = proto_util.readUShort( msdata );
			posY          = proto_util.readUShort( msdata );
			role.read( msdata );
			proto_util.readLoopUInt( msdata, skills );
			weapon        = proto_util.readUInt( msdata );
			fashion       = proto_util.readUInt( msdata );
			weaponStar    = proto_util.readUByte( msdata );
			fashionStar   = proto_util.readUByte( msdata );
			wing          = proto_util.readUInt( msdata );
			wingAwakeLevel = proto_util.readUByte( msdata );
			PTrumpSetInfo.readLoop( msdata, trumpList );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeULong( msdata, roleId );
			proto_util.writeUShort( msdata, posX );
			proto_util.writeUShort( msdata, posY );
			role.write( msdata );
			proto_util.writeLoopUInt( msdata, skills );
			proto_util.writeUInt( msdata, weapon );
			proto_util.writeUInt(
 msdata, fashion );
			proto_util.writeUByte( msdata, weaponStar );
			proto_util.writeUByte( msdata, fashionStar );
			proto_util.writeUInt( msdata, wing );
			proto_util.writeUByte( msdata, wingAwakeLevel );
			PTrumpSetInfo.writeLoop( msdata, trumpList );
		}


		public static void readLoop(MemoryStream msdata, List<PDefendTeammateAllInfo> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDefendTeammateAllInfo v = new PDefendTeammateAllInfo();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDefendTeammateAllInfo> p)
		{
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDefendTeammateAllInfo v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDefendTeammateAllInfo ShallowCopy()
		{
			// role, skills and trumpList are shared with the copy, so changing role's fields
			// through either object shows in both.
			return (PDefendTeammateAllInfo)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDefendTeammateAllInfo DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			// Rewinds to the start so read sees the bytes just written; left at the end, read
			// would start past the data.
			ms.Position = 0;
			PDefendTeammateAllInfo o = new PDefendTeammateAllInfo();
			o.read( ms );
			return o;
		}
	}
}
