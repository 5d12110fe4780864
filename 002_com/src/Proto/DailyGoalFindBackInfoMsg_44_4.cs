/*
 * Decodes message 11268 as three uint values, exp, coin and diam, with no leading status code.
 */
using System.IO;
namespace Proto
{
	public class DailyGoalFindBackInfoMsg_44_4 {
		public uint exp;
		public uint coin;
		public uint diam;
		
		public static int getCode() {
			return 11268;
		}

		public void read(MemoryStream msdata) {
			exp = proto_util.readUInt(msdata);
			coin = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
		}
	}
}
