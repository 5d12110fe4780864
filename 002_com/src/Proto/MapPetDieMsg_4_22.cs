/*
 * Decodes message 1046: a uint petId followed by a ulong ownerId.
 */
using System.IO;
namespace Proto
{
	public class MapPetDieMsg_4_22 {
		public uint petId;
		public ulong ownerId;
		
		public static int getCode() {
			return 1046;
		}

		public void read(MemoryStream msdata) {
			petId = proto_util.readUInt(msdata);
			ownerId = proto_util.readULong(msdata);
		}
	}
}
