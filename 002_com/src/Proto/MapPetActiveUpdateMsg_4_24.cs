/*
 * Decodes message 1048: a ulong rid, then a list of PMapPet entries, read in that order through
 * the entry type's loop reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapPetActiveUpdateMsg_4_24 {
		public ulong rid;
		public System.Collections.Generic.List<PCustomDataType.PMapPet> list = new System.Collections.Generic.List<PCustomDataType.PMapPet>();
		
		public static int getCode() {
			return 1048;
		}

		public void read(MemoryStream msdata) {
			rid = proto_util.readULong(msdata);
			PCustomDataType.PMapPet.readLoop(msdata, list);
		}
	}
}
