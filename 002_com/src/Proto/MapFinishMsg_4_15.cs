/*
 * Decodes message 1039, whose body is only a ushort status code.
 */
using System.IO;
namespace Proto
{
	public class MapFinishMsg_4_15 {
		public ushort code;
		
		public static int getCode() {
			return 1039;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	}
}
