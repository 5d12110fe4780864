/*
 * Decodes message 1051 as a list of uint ids, the whole body read by one loop call.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapElemLeaveMsg_4_27 {
		public System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
		
		public static int getCode() {
			return 1051;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopUInt(msdata, ids);
		}
	}
}
