/*
 * Carries one teammate's summary for the protocol: role id, level, job, sex, fight point, flag,
 * name, equipment look and a list of trump set snapshots. read and write walk the fields in one
 * fixed order, so bytes produced by write are consumed field for field by read. readLoop and
 * writeLoop frame a list with a short count ahead of the entries, and DeepCopy reuses the
 * write/read pair to build a copy with its own trumpList.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
namespace PCustomDataType
{
	[Serializable]
	public class PDefendTeammate
	{
		public ulong roleId;
		public ushort level;
		public byte job;
		public byte sex;
		public uint fightPoint;
		public byte flag;
		public string name = string.Empty;
		public uint weapon;
		public uint fashion;
		public byte weaponStar;
		public byte fashionStar;
		public uint wing;
		public byte wingAwakeLevel;
		public List<PTrumpSetSnapshot> trumpList = new List<PTrumpSetSnapshot>();


		/// <summary>
		/// Each field must be read in exactly the order write emits it; swapping two lines
		/// misaligns every field after them.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			roleId        = proto_util.readULong( msdata );
			level         = proto_util.readUShort( msdata );
			job           = proto_util.readUByte( msdata );
			sex           = proto_util.readUByte( msdata );
			fightPoint    = proto_util.readUInt( msdata );
			flag          = proto_util.readUByte( msdata );
			name          = proto_util.readString( msdata );
			weapon        = proto_util.readUInt( msdata );
			fashion       = proto_util.readUInt( msdata );
			weaponStar    = proto_util.readUByte( msdata );
			fashionStar   = proto_util.readUByte( msdata );
			wing          = proto_util.readUInt( msdata );
			wingAwakeLevel = proto_util.readUByte( msdata );
			PTrumpSetSnapshot.readLoop( msdata, trumpList );
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeULong( msdata, roleId );
			proto_util.writeUShort( msdata, level );
			proto_util.writeUByte( msdata, job );
			proto_util.writeUByte( msdata, sex );
			proto_util.writeUInt( msdata, fightPoint );
			proto_util.writeUByte( msdata, flag );
			proto_util.writeString( msdata, name );
			proto_util.writeUInt( msdata, weapon );
			proto_util.writeUInt( msdata, fashion );
			proto_util.writeUByte( msdata, weaponStar );
			proto_util.writeUByte( msdata, fashionStar );
			proto_util.writeUInt( msdata, wing );
			proto_util.writeUByte( msdata, wingAwakeLevel );
			PTrumpSetSnapshot.writeLoop( msdata, trumpList );
		}


		/// <summary>
		/// Reads a short count, then that many entries, appending to p without clearing it; a zero
		/// or negative count adds nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PDefendTeammate> p)
		{
			short cnt = proto_util.readShort( msdata );
			for (int i = 0; i < cnt; i++)
			{
				PDefendTeammate v = new PDefendTeammate();
				v.read( msdata );
				p.Add( v );
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PDefendTeammate> p)
		{
			// The (short) cast keeps only the low 16 bits, so a list of 40000 entries would be
			// framed as -25536 and readLoop would read none.
			proto_util.writeShort( msdata, (short)p.Count );
			foreach (PDefendTeammate v in p)
			{
				v.write( msdata );
			}
		}


		/// <summary>
		/// shallow copy.
		/// </summary>
		public PDefendTeammate ShallowCopy()
		{
			// The copy and the original share the same trumpList, so adding to one list shows in
			// both.
			return (PDefendTeammate)this.MemberwiseClone();
		}


		/// <summary>
		/// Deep clone, using serialize and deserialize operation.
		/// </summary>
		public PDefendTeammate DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write( ms );
			ms.Position = 0;
			PDefendTeammate o = new PDefendTeammate();
			o.read( ms );
			return o;
		}
	}
}
