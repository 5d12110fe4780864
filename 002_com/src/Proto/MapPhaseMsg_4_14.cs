/*
 * Decodes message 1038: a ushort phase, then the box list of uint values, read in that order.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapPhaseMsg_4_14 {
		public ushort phase;
		public System.Collections.Generic.List<uint> box = new System.Collections.Generic.List<uint>();
		
		public static int getCode() {
			return 1038;
		}

		public void read(MemoryStream msdata) {
			phase = proto_util.readUShort(msdata);
			proto_util.readLoopUInt(msdata, box);
		}
	}
}
