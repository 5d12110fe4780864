/*
 * Decodes message 1037: a ulong id followed by a one-byte reviveCount.
 */
using System.IO;
namespace Proto
{
	public class MapRoleDeadMsg_4_13 {
		public ulong id;
		public byte reviveCount;
		
		public static int getCode() {
			return 1037;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readULong(msdata);
			reviveCount = proto_util.readUByte(msdata);
		}
	}
}
