/*
 * Decodes message 11009: a ushort id followed by a list of PLevelType entries, read through that
 * type's loop reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class LevelInfoMsg_43_1 {
		public ushort id;
		public System.Collections.Generic.List<PCustomDataType.PLevelType> typeInfo = new System.Collections.Generic.List<PCustomDataType.PLevelType>();
		
		public static int getCode() {
			return 11009;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUShort(msdata);
			PCustomDataType.PLevelType.readLoop(msdata, typeInfo);
		}
	}
}
