/*
 * Decodes message 1060, whose body is a list of PMapNpc entries read through that type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapNpcEnterMsg_4_36 {
		public System.Collections.Generic.List<PCustomDataType.PMapNpc> npcs = new System.Collections.Generic.List<PCustomDataType.PMapNpc>();
		
		public static int getCode() {
			return 1060;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PMapNpc.readLoop(msdata, npcs);
		}
	}
}
