/*
 * Decodes a reply that carries one ushort code; getCode gives 2591, or 2560 plus 31.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatReportMsg_10_31 {
		public ushort code;

        public ChatReportMsg_10_31() {
        }
        public static int getCode() {
            return 2591; // ((10<<8)+31);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
        }
    }
}
