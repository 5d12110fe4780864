/*
 * Decodes message 1047: a ulong id, a uint petId, a bool isJump, then x and y as ushort values.
 */
using System.IO;
namespace Proto
{
	public class MapPetMoveMsg_4_23 {
		public ulong id;
		public uint petId;
		public bool isJump;
		public ushort x;
		public ushort y;
		
		public static int getCode() {
			return 1047;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readULong(msdata);
			petId = proto_util.readUInt(msdata);
			isJump = proto_util.readBool(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
	}
}
