/*
 * Decodes message 10754: a ushort status code, a one-byte op, then a uint titleId.
 */
using System.IO;
namespace Proto
{
	public class TitlePutOnOffMsg_42_2 {
		public ushort code;
		public byte op;
		public uint titleId;
		
		public static int getCode() {
			return 10754;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			op = proto_util.readUByte(msdata);
			titleId = proto_util.readUInt(msdata);
		}
	}
}
