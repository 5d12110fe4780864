/*
 * Decodes message 11570, whose body is a single byte, flag.
 */
using System.IO;
namespace Proto
{
	public class PayFirstPayFlagMsg_45_50 {
		public byte flag;
		
		public static int getCode() {
			return 11570;
		}

		public void read(MemoryStream msdata) {
			flag = proto_util.readUByte(msdata);
		}
	}
}
