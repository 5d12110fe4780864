/*
 * Decodes message 1054: a uint id, then hurtAdd and time as ushort values, with no status code.
 */
using System.IO;
namespace Proto
{
	public class MapEmbraveInfoMsg_4_30 {
		public uint id;
		public ushort hurtAdd;
		public ushort time;
		
		public static int getCode() {
			return 1054;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			hurtAdd = proto_util.readUShort(msdata);
			time = proto_util.readUShort(msdata);
		}
	}
}
