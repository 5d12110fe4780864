/*
 * Decodes message 11011: a ushort status code, then type and state as one byte each.
 */
using System.IO;
namespace Proto
{
	public class LevelGetRewardMsg_43_3 {
		public ushort code;
		public byte type;
		public byte state;
		
		public static int getCode() {
			return 11011;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			state = proto_util.readUByte(msdata);
		}
	}
}
