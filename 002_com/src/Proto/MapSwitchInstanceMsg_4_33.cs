/*
 * Decodes message 1057: a ushort status code followed by a uint instance value.
 */
using System.IO;
namespace Proto
{
	public class MapSwitchInstanceMsg_4_33 {
		public ushort code;
		public uint instance;
		
		public static int getCode() {
			return 1057;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			instance = proto_util.readUInt(msdata);
		}
	}
}
