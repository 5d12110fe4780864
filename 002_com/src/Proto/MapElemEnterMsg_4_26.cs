/*
 * Decodes message 1050, whose body is a list of PMapElem entries passed to that type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapElemEnterMsg_4_26 {
		public System.Collections.Generic.List<PCustomDataType.PMapElem> elems = new System.Collections.Generic.List<PCustomDataType.PMapElem>();
		
		public static int getCode() {
			return 1050;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PMapElem.readLoop(msdata, elems);
		}
	}
}
