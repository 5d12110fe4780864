/*
 * Decodes message 9987: a uint fightPoint followed by a list of PMedicine entries, the same layout
 * as message 9985.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MedicineOneKeyUpgradeMsg_39_3 {
		public uint fightPoint;
		public System.Collections.Generic.List<PCustomDataType.PMedicine> list = new System.Collections.Generic.List<PCustomDataType.PMedicine>();
		
		public static int getCode() {
			return 9987;
		}

		public void read(MemoryStream msdata) {
			fightPoint = proto_util.readUInt(msdata);
			PCustomDataType.PMedicine.readLoop(msdata, list);
		}
	}
}
