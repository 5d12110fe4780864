/*
 * Decodes message 9986: a ushort status code, a uint fightPoint, then one PMedicine entry read
 * into the instance created with the object.
 */
using System.IO;
namespace Proto
{
	public class MedicineUpgradeMsg_39_2 {
		public ushort code;
		public uint fightPoint;
		public PCustomDataType.PMedicine medicine = new PCustomDataType.PMedicine();
		
		public static int getCode() {
			return 9986;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			fightPoint = proto_util.readUInt(msdata);
			medicine.read(msdata);
		}
	}
}
