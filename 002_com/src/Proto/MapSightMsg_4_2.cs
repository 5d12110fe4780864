/*
 * Decodes message 1026: a uint mapId, then phase, x and y as ushort values, and finally a one-byte
 * camp.
 */
using System.IO;
namespace Proto
{
	public class MapSightMsg_4_2 {
		public uint mapId;
		public ushort phase;
		public ushort x;
		public ushort y;
		public byte camp;
		
		public static int getCode() {
			return 1026;
		}

		public void read(MemoryStream msdata) {
			mapId = proto_util.readUInt(msdata);
			phase = proto_util.readUShort(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			camp = proto_util.readUByte(msdata);
		}
	}
}
