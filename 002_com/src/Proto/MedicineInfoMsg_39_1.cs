/*
 * Decodes message 9985: a uint fightPoint, then a list of PMedicine entries; message 9987 uses the
 * identical layout.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MedicineInfoMsg_39_1 {
		public uint fightPoint;
		public System.Collections.Generic.List<PCustomDataType.PMedicine> list = new System.Collections.Generic.List<PCustomDataType.PMedicine>();
		
		public static int getCode() {
			return 9985;
		}

		public void read(MemoryStream msdata) {
			fightPoint = proto_util.readUInt(msdata);
			PCustomDataType.PMedicine.readLoop(msdata, list);
		}
	}
}
