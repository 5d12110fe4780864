/*
 * Decodes message 10244 as three consecutive ushort values: code, restTimes and price.
 */
using System.IO;
namespace Proto
{
	public class AdventureResetMsg_40_4 {
		public ushort code;
		public ushort restTimes;
		public ushort price;
		
		public static int getCode() {
			return 10244;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			restTimes = proto_util.readUShort(msdata);
			price = proto_util.readUShort(msdata);
		}
	}
}
