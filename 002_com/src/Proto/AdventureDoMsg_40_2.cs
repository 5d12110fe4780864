/*
 * Decodes message 10242: a status code and a time, a list of PBaseAttr entries, a list of uint
 * skills, weapon, fashion and wing as uint values, three one-byte levels, then a list of
 * PTrumpSetInfo entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class AdventureDoMsg_40_2 {
		public ushort code;
		public uint adventureTime;
		public System.Collections.Generic.List<PCustomDataType.PBaseAttr> role = new System.Collections.Generic.List<PCustomDataType.PBaseAttr>();
		public System.Collections.Generic.List<uint> skills = new System.Collections.Generic.List<uint>();
		public uint weapon;
		public uint fashion;
		public uint wing;
		public byte wingAwakeLevel;
		public byte fashionStar;
		public byte weaponStar;
		public System.Collections.Generic.List<PCustomDataType.PTrumpSetInfo> trumpList = new System.Collections.Generic.List<PCustomDataType.PTrumpSetInfo>();
		
		public static int getCode() {
			// 10242 equals 40 × 256 + 2, matching the numbers in the class name; every getCode
			// value in these classes follows that pattern.
			return 10242;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			adventureTime = proto_util.readUInt(msdata);
			PCustomDataType.PBaseAttr.readLoop(msdata, role);
			proto_util.readLoopUInt(msdata, skills);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			// The three bytes come in the reverse order of the three ids above (wing, fashion,
			// weapon), so pairing them by position would mismatch.
			wingAwakeLevel = proto_util.readUByte(msdata);
			fashionStar = proto_util.readUByte(msdata);
			weaponStar = proto_util.readUByte(msdata);
			PCustomDataType.PTrumpSetInfo.readLoop(msdata, trumpList);
		}
	}
}
