/*
 * Decodes message 10243: a status code, two one-byte values, then a list of PAdventureInfo
 * entries, the same entry type that message 10241 carries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class AdventureResultMsg_40_3 {
		public ushort code;
		public byte adventureState;
		public byte result;
		public System.Collections.Generic.List<PCustomDataType.PAdventureInfo> updateAdventures = new System.Collections.Generic.List<PCustomDataType.PAdventureInfo>();
		
		public static int getCode() {
			return 10243;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			adventureState = proto_util.readUByte(msdata);
			result = proto_util.readUByte(msdata);
			// The list is read only after both bytes.
			PCustomDataType.PAdventureInfo.readLoop(msdata, updateAdventures);
		}
	}
}
