/*
 * Decodes message 1040: uint id and petId, then name as a string, then color and lvl; the read
 * order differs from the field declaration order.
 */
using System.IO;
namespace Proto
{
	public class MapPetUpdateMsg_4_16 {
		public uint id;
		public uint petId;
		public uint color;
		public uint lvl;
		public string name = string.Empty;
		
		public static int getCode() {
			return 1040;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			petId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			color = proto_util.readUInt(msdata);
			lvl = proto_util.readUInt(msdata);
		}
	}
}
