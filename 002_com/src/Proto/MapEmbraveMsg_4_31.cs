/*
 * Decodes message 1055, which has the same fields as message 1054 but preceded by a ushort status
 * code.
 */
using System.IO;
namespace Proto
{
	public class MapEmbraveMsg_4_31 {
		public ushort code;
		public uint id;
		public ushort hurtAdd;
		public ushort time;
		
		public static int getCode() {
			return 1055;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			hurtAdd = proto_util.readUShort(msdata);
			time = proto_util.readUShort(msdata);
		}
	}
}
