/*
 * Decodes message 10497, whose body is a single ushort spiritId.
 */
using System.IO;
namespace Proto
{
	public class SpiritInfoMsg_41_1 {
		public ushort spiritId;
		
		public static int getCode() {
			return 10497;
		}

		public void read(MemoryStream msdata) {
			spiritId = proto_util.readUShort(msdata);
		}
	}
}
