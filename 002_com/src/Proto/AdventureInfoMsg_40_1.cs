/*
 * Decodes message 10241 into a status code, byte and ushort counters, a price, two byte flags, a
 * time, a rate and a level, followed by a list of PAdventureInfo entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class AdventureInfoMsg_40_1 {
		public ushort code;
		public byte restTimes;
		public ushort price;
		public byte adventureState;
		public byte isFirst;
		public uint adventureTime;
		public uint hpRate;
		public ushort level;
		public System.Collections.Generic.List<PCustomDataType.PAdventureInfo> activeAdventures = new System.Collections.Generic.List<PCustomDataType.PAdventureInfo>();
		
		public static int getCode() {
			return 10241;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			// Byte and ushort fields alternate, so each reader call must match the sender's width
			// or every later field shifts.
			restTimes = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
			adventureState = proto_util.readUByte(msdata);
			isFirst = proto_util.readUByte(msdata);
			adventureTime = proto_util.readUInt(msdata);
			hpRate = proto_util.readUInt(msdata);
			level = proto_util.readUShort(msdata);
			PCustomDataType.PAdventureInfo.readLoop(msdata, activeAdventures);
		}
	}
}
