/*
 * Decodes a reply that carries only a ushort code; getCode is 2569, that is (10<<8)+9, or 2560
 * plus 9.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatClientCommitErrorMsg_10_9 {
		public ushort code;

        public ChatClientCommitErrorMsg_10_9() {
        }
        public static int getCode() {
            return 2569; // ((10<<8)+9);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
        }
    }
}
