/*
 * Decodes message 1046: a ushort status code followed by a uint id.
 */
using System.IO;
namespace Proto
{
	public class MapPickSelfDropMsg_4_22 {
		public ushort code;
		public uint id;
		
		public static int getCode() {
			return 1046;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
}
