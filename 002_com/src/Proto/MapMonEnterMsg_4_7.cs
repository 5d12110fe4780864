/*
 * Decodes message 1031, whose body is a list of PMapMon entries passed to that type's loop reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapMonEnterMsg_4_7 {
		public System.Collections.Generic.List<PCustomDataType.PMapMon> mons = new System.Collections.Generic.List<PCustomDataType.PMapMon>();
		
		public static int getCode() {
			return 1031;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PMapMon.readLoop(msdata, mons);
		}
	}
}
