/*
 * Decodes message 11269: a ushort status code, a one-byte type, then cost and exp as uint values,
 * in that order.
 */
using System.IO;
namespace Proto
{
	public class DailyGoalDoFindBackMsg_44_5 {
		public ushort code;
		public byte type;
		public uint cost;
		public uint exp;
		
		public static int getCode() {
			return 11269;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			cost = proto_util.readUInt(msdata);
			exp = proto_util.readUInt(msdata);
		}
	}
}
