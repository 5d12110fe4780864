/*
 * Decodes message 1052: a ushort status code followed by a uint id.
 */
using System.IO;
namespace Proto
{
	public class MapElemRemoveMsg_4_28 {
		public ushort code;
		public uint id;
		
		public static int getCode() {
			return 1052;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
}
