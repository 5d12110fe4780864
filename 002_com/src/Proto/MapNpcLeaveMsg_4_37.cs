/*
 * Decodes message 1061 as a list of uint ids, the whole body read in one loop call.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapNpcLeaveMsg_4_37 {
		public System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
		
		public static int getCode() {
			return 1061;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopUInt(msdata, ids);
		}
	}
}
