/*
 * Represents message 1030, which has no body; read consumes nothing.
 */
using System.IO;
namespace Proto
{
	public class MapMoveMsg_4_6 {
		
		public static int getCode() {
			return 1030;
		}

		public void read(MemoryStream msdata) {
		}
	}
}
