/*
 * Decodes a private chat reply; getCode is 2562, that is (10<<8)+2.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatPrivateChatMsg_10_2 {
		public ushort code;
		public ulong roleId;
		public string roleName = string.Empty;
		public string content = string.Empty;
		public string soundId = string.Empty;
		public byte soundLen;

        public ChatPrivateChatMsg_10_2() {
        }
        public static int getCode() {
            return 2562; // ((10<<8)+2);
        }

        public void read(MemoryStream msdata) {
      		// Read order matches field order: code, roleId, roleName, content, soundId, then
      		// soundLen as one byte; readString reads the three strings in sequence.
      		code = proto_util.readUShort(msdata);
      		roleId = proto_util.readULong(msdata);
      		roleName = proto_util.readString(msdata);
      		content = proto_util.readString(msdata);
      		soundId = proto_util.readString(msdata);
      		soundLen = proto_util.readUByte(msdata);
        }
    }
}
