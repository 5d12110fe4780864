/*
 * Decodes message 11010 as one PLevelType entry, read into the instance created with the object.
 */
using System.IO;
namespace Proto
{
	public class LevelInfoUpdateMsg_43_2 {
		public PCustomDataType.PLevelType typeInfo = new PCustomDataType.PLevelType();
		
		public static int getCode() {
			return 11010;
		}

		public void read(MemoryStream msdata) {
			typeInfo.read(msdata);
		}
	}
}
