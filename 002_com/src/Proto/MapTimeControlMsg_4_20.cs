/*
 * Decodes message 1044, whose body is only a ushort status code.
 */
using System.IO;
namespace Proto
{
	public class MapTimeControlMsg_4_20 {
		public ushort code;
		
		public static int getCode() {
			return 1044;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	}
}
