/*
 * Decodes message 9735: a ushort status code, then a list of PWearTrump entries read through that
 * type's loop reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class TrumpWearMsg_38_7 {
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PWearTrump> newWears = new System.Collections.Generic.List<PCustomDataType.PWearTrump>();
		
		public static int getCode() {
			return 9735;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			PCustomDataType.PWearTrump.readLoop(msdata, newWears);
		}
	}
}
