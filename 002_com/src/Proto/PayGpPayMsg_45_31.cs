/*
 * Decodes message 11551: a ushort status code followed by productId read as a string.
 */
using System.IO;
namespace Proto
{
	public class PayGpPayMsg_45_31 {
		public ushort code;
		public string productId = string.Empty;
		
		public static int getCode() {
			return 11551;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			productId = proto_util.readString(msdata);
		}
	}
}
