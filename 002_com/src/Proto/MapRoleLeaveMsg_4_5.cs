/*
 * Decodes message 1029 as a list of ulong values, read with the ulong loop reader rather than the
 * uint one.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapRoleLeaveMsg_4_5 {
		public System.Collections.Generic.List<ulong> roles = new System.Collections.Generic.List<ulong>();
		
		public static int getCode() {
			return 1029;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopULong(msdata, roles);
		}
	}
}
