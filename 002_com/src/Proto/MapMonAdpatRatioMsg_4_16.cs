/*
 * Decodes message 1040, whose body is a single list of PKeyValue entries read by that type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapMonAdpatRatioMsg_4_16 {
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> list = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		
		public static int getCode() {
			return 1040;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}
}
