/*
 * Decodes message 1035: a uint id, then a changeList of PItem entries; message 1034 has the same
 * shape but a ulong id.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapMonUpdateMsg_4_11 {
		public uint id;
		public System.Collections.Generic.List<PCustomDataType.PItem> changeList = new System.Collections.Generic.List<PCustomDataType.PItem>();
		
		public static int getCode() {
			return 1035;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			PCustomDataType.PItem.readLoop(msdata, changeList);
		}
	}
}
