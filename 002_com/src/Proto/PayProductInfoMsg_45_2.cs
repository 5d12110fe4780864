/*
 * Decodes message 11522 as a list of strings, productId, read by the string loop reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class PayProductInfoMsg_45_2 {
		public System.Collections.Generic.List<string> productId = new System.Collections.Generic.List<string>();
		
		public static int getCode() {
			return 11522;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopString(msdata, productId);
		}
	}
}
