/*
 * Decodes message 11521, whose body is only a ushort status code.
 */
using System.IO;
namespace Proto
{
	public class PayIosVerifyMsg_45_1 {
		public ushort code;
		
		public static int getCode() {
			return 11521;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	}
}
