/*
 * Decodes message 11523: a list of uint values in moneyList, then a one-byte monthCardDays after
 * the list ends.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class PayPayGoodsInfoMsg_45_3 {
		public System.Collections.Generic.List<uint> moneyList = new System.Collections.Generic.List<uint>();
		public byte monthCardDays;
		
		public static int getCode() {
			return 11523;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopUInt(msdata, moneyList);
			monthCardDays = proto_util.readUByte(msdata);
		}
	}
}
