/*
 * Decodes a dice roll reply; getCode gives 2581, that is (10<<8)+21.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatRollDiceMsg_10_21 {
		public ushort code;
		public byte chatType;
		public ulong roleId;
		public string roleName = string.Empty;
		public byte roleJob;
		public byte roleLvl;
		public byte roleSex;
		public byte roleVip;
		public byte point;

        public ChatRollDiceMsg_10_21() {
        }
        public static int getCode() {
            return 2581; // ((10<<8)+21);
        }

        public void read(MemoryStream msdata) {
      		// The layout is code, chatType, an eight-byte roleId, roleName, then five single bytes
      		// in the order roleJob, roleLvl, roleSex, roleVip, point, so each byte field ranges
      		// from 0 to 255.
      		code = proto_util.readUShort(msdata);
      		chatType = proto_util.readUByte(msdata);
      		roleId = proto_util.readULong(msdata);
      		roleName = proto_util.readString(msdata);
      		roleJob = proto_util.readUByte(msdata);
      		roleLvl = proto_util.readUByte(msdata);
      		roleSex = proto_util.readUByte(msdata);
      		roleVip = proto_util.readUByte(msdata);
      		point = proto_util.readUByte(msdata);
        }
    }
}
