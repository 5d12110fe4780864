/*
 * Decodes message 1042: a ulong id, then a list of PPath entries read through that type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapSyncPathMsg_4_18 {
		public ulong id;
		public System.Collections.Generic.List<PCustomDataType.PPath> paths = new System.Collections.Generic.List<PCustomDataType.PPath>();
		
		public static int getCode() {
			return 1042;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readULong(msdata);
			PCustomDataType.PPath.readLoop(msdata, paths);
		}
	}
}
