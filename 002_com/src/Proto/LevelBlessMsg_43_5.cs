/*
 * Decodes message 11013, whose body is only a ushort status code.
 */
using System.IO;
namespace Proto
{
	public class LevelBlessMsg_43_5 {
		public ushort code;
		
		public static int getCode() {
			return 11013;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	}
}
