/*
 * Decodes message 1044, whose body is a single uint id.
 */
using System.IO;
namespace Proto
{
	public class MapMultiBattleMonDeadMsg_4_20 {
		public uint id;
		
		public static int getCode() {
			return 1044;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt(msdata);
		}
	}
}
