/*
 * Decodes a reply that holds one ushort code; getCode gives 2568, or 2560 plus 8.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatGmAdviceMsg_10_8 {
		public ushort code;

        public ChatGmAdviceMsg_10_8() {
        }
        public static int getCode() {
            return 2568; // ((10<<8)+8);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
        }
    }
}
