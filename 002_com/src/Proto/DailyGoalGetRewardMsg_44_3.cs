/*
 * Decodes message 11267: a ushort status code followed by a one-byte id.
 */
using System.IO;
namespace Proto
{
	public class DailyGoalGetRewardMsg_44_3 {
		public ushort code;
		public byte id;
		
		public static int getCode() {
			return 11267;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
		}
	}
}
