/*
 * Decodes message 1033: a uint id, then x, y and speed as three ushort values in that order.
 */
using System.IO;
namespace Proto
{
	public class MapMonMoveMsg_4_9 {
		public uint id;
		public ushort x;
		public ushort y;
		public ushort speed;
		
		public static int getCode() {
			return 1033;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			speed = proto_util.readUShort(msdata);
		}
	}
}
