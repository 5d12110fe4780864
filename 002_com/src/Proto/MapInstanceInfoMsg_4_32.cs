/*
 * Decodes message 1056: the uint myInstance value, then a list of uint values in instanceList,
 * read in that order.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapInstanceInfoMsg_4_32 {
		public uint myInstance;
		public System.Collections.Generic.List<uint> instanceList = new System.Collections.Generic.List<uint>();
		
		public static int getCode() {
			return 1056;
		}

		public void read(MemoryStream msdata) {
			myInstance = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, instanceList);
		}
	}
}
