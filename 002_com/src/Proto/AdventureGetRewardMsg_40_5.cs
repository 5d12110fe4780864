/*
 * Decodes message 10245: a status code, adventureId and two reward amounts as uint values, then a
 * list of PAdventureReward entries, read in that order.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class AdventureGetRewardMsg_40_5 {
		public ushort code;
		public uint adventureId;
		public uint goldReward;
		public uint expeditionReward;
		public System.Collections.Generic.List<PCustomDataType.PAdventureReward> betReward = new System.Collections.Generic.List<PCustomDataType.PAdventureReward>();
		
		public static int getCode() {
			return 10245;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			adventureId = proto_util.readUInt(msdata);
			goldReward = proto_util.readUInt(msdata);
			expeditionReward = proto_util.readUInt(msdata);
			// The list comes last, after every fixed-width field has been read.
			PCustomDataType.PAdventureReward.readLoop(msdata, betReward);
		}
	}
}
