/*
 * Decodes message 1049, whose body is a list of PMapObjHp entries read through that type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapUpdateObjHpMsg_4_25 {
		public System.Collections.Generic.List<PCustomDataType.PMapObjHp> list = new System.Collections.Generic.List<PCustomDataType.PMapObjHp>();
		
		public static int getCode() {
			return 1049;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PMapObjHp.readLoop(msdata, list);
		}
	}
}
