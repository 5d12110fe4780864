/*
 * Decodes message 1036: a status code, two uint ids, a one-byte dieType, x and y, then a list of
 * PKeyValue goods entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapMonDeadMsg_4_12 {
		public ushort code;
		public uint id;
		public uint monId;
		public byte dieType;
		public uint x;
		public uint y;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> goods = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		
		public static int getCode() {
			return 1036;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			monId = proto_util.readUInt(msdata);
			dieType = proto_util.readUByte(msdata);
			// Here x and y are read as uint, unlike the ushort coordinates in message 1045 and the
			// other map messages.
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}
	}
}
