/*
 * Decodes message 1043, whose body is one byte, nextPhase.
 */
using System.IO;
namespace Proto
{
	public class MapSwitchNextPhaseMsg_4_19 {
		public byte nextPhase;
		
		public static int getCode() {
			return 1043;
		}

		public void read(MemoryStream msdata) {
			nextPhase = proto_util.readUByte(msdata);
		}
	}
}
