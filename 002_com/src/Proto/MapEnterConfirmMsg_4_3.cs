/*
 * Represents message 1027, which has no body; read consumes nothing.
 */
using System.IO;
namespace Proto
{
	public class MapEnterConfirmMsg_4_3 {
		
		public static int getCode() {
			return 1027;
		}

		public void read(MemoryStream msdata) {
		}
	}
}
