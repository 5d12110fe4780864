/*
 * Decodes message 1045: uint id and monId, x and y as ushort values, then a list of PKeyValue
 * goods entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapSelfDropMsg_4_21 {
		public uint id;
		public uint monId;
		public ushort x;
		public ushort y;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> goods = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		
		public static int getCode() {
			return 1045;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
			monId = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			// The goods list is read last, after all fixed-width fields.
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}
	}
}
