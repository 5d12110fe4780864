/*
 * Decodes message 1041: a uint map id followed by x and y as ushort values.
 */
using System.IO;
namespace Proto
{
	public class MapEnterReqMsg_4_17 {
		public uint mapid;
		public ushort x;
		public ushort y;
		
		public static int getCode() {
			return 1041;
		}

		public void read(MemoryStream msdata) {
			mapid = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
	}
}
