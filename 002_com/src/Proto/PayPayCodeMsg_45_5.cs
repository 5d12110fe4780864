/*
 * Decodes message 11525 as two consecutive lists of PKeyString entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class PayPayCodeMsg_45_5 {
		public System.Collections.Generic.List<PCustomDataType.PKeyString> info1 = new System.Collections.Generic.List<PCustomDataType.PKeyString>();
		public System.Collections.Generic.List<PCustomDataType.PKeyString> info2 = new System.Collections.Generic.List<PCustomDataType.PKeyString>();
		
		public static int getCode() {
			return 11525;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKeyString.readLoop(msdata, info1);
			// info2 is read only after the loop call for info1 returns, so the two lists must
			// arrive in this order.
			PCustomDataType.PKeyString.readLoop(msdata, info2);
		}
	}
}
