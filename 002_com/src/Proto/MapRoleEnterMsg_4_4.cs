/*
 * Decodes message 1028, whose body is a list of PMapRole entries read through that type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapRoleEnterMsg_4_4 {
		public System.Collections.Generic.List<PCustomDataType.PMapRole> roles = new System.Collections.Generic.List<PCustomDataType.PMapRole>();
		
		public static int getCode() {
			return 1028;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PMapRole.readLoop(msdata, roles);
		}
	}
}
