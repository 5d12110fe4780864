/*
 * Decodes a block reply with the same layout as the cancel reply, a ushort code then a ulong
 * roleId; getCode is 2596.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatBlockMsg_10_36 {
		public ushort code;
		public ulong roleId;

        public ChatBlockMsg_10_36() {
        }
        public static int getCode() {
            return 2596; // ((10<<8)+36);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
      		roleId = proto_util.readULong(msdata);
        }
    }
}
