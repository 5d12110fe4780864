/*
 * Decodes message 1034: a ulong id, then a changeList of PItem entries, the same entry type that
 * message 1035 uses.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapRoleUpdateMsg_4_10 {
		public ulong id;
		public System.Collections.Generic.List<PCustomDataType.PItem> changeList = new System.Collections.Generic.List<PCustomDataType.PItem>();
		
		public static int getCode() {
			return 1034;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readULong(msdata);
			PCustomDataType.PItem.readLoop(msdata, changeList);
		}
	}
}
