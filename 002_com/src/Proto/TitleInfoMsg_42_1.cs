/*
 * Decodes message 10753: a list of uint ids, then a lastInfo list of PKeyValue entries, read in
 * that order; both lists are created with the object, so neither loop call gets null.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class TitleInfoMsg_42_1 {
		public System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> lastInfo = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		
		public static int getCode() {
			return 10753;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopUInt(msdata, ids);
			PCustomDataType.PKeyValue.readLoop(msdata, lastInfo);
		}
	}
}
