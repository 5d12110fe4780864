/*
 * Decodes message 1062: a uint id followed by a one-byte enterNum.
 */
using System.IO;
namespace Proto
{
	public class MapUpdateNpcEnterNumMsg_4_38 {
		public uint id;
		public byte enterNum;
		
		public static int getCode() {
			return 1062;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			enterNum = proto_util.readUByte(msdata);
		}
	}
}
