/*
 * Decodes a block cancel reply: a ushort code, then an eight-byte roleId. getCode gives 2597,
 * since 10<<8 is 2560 and 2560 plus 37 is 2597.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatBlockCancelMsg_10_37 {
		public ushort code;
		public ulong roleId;

        public ChatBlockCancelMsg_10_37() {
        }
        public static int getCode() {
            return 2597; // ((10<<8)+37);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
      		roleId = proto_util.readULong(msdata);
        }
    }
}
