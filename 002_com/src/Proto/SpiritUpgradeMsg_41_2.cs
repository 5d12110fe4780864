/*
 * Decodes message 10498: a ushort status code followed by a ushort spiritId.
 */
using System.IO;
namespace Proto
{
	public class SpiritUpgradeMsg_41_2 {
		public ushort code;
		public ushort spiritId;
		
		public static int getCode() {
			return 10498;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			spiritId = proto_util.readUShort(msdata);
		}
	}
}
