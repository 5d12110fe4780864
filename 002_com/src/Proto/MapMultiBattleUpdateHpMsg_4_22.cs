/*
 * Decodes message 1046 as one list of PBattleObj entries, read through that type's loop reader.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MapMultiBattleUpdateHpMsg_4_22 {
		public System.Collections.Generic.List<PCustomDataType.PBattleObj> list = new System.Collections.Generic.List<PCustomDataType.PBattleObj>();
		
		public static int getCode() {
			return 1046;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PBattleObj.readLoop(msdata, list);
		}
	}
}
