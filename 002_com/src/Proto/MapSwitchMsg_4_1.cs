/*
 * Decodes message 1025: a ushort status code followed by a string name.
 */
using System.IO;
namespace Proto
{
	public class MapSwitchMsg_4_1 {
		public ushort code;
		public string name = string.Empty;
		
		public static int getCode() {
			return 1025;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			name = proto_util.readString(msdata);
		}
	}
}
