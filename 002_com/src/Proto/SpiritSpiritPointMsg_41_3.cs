/*
 * Decodes message 10499, whose body is one uint, spiritPoint.
 */
using System.IO;
namespace Proto
{
	public class SpiritSpiritPointMsg_41_3 {
		public uint spiritPoint;
		
		public static int getCode() {
			return 10499;
		}

		public void read(MemoryStream msdata) {
			spiritPoint = proto_util.readUInt(msdata);
		}
	}
}
