/*
 * Decodes message 11526: a ushort status code, then order and submitTime, both read as strings, in
 * that order.
 */
using System.IO;
namespace Proto
{
	public class PayGioneePayOrderMsg_45_6 {
		public ushort code;
		public string order = string.Empty;
		public string submitTime = string.Empty;
		
		public static int getCode() {
			return 11526;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			order = proto_util.readString(msdata);
			submitTime = proto_util.readString(msdata);
		}
	}
}
