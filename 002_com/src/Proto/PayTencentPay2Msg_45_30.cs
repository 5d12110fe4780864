/*
 * Decodes message 11550: a ushort status code followed by orderId read as a string.
 */
using System.IO;
namespace Proto
{
	public class PayTencentPay2Msg_45_30 {
		public ushort code;
		public string orderId = string.Empty;
		
		public static int getCode() {
			return 11550;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			orderId = proto_util.readString(msdata);
		}
	}
}
