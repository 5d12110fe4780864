/*
 * Decodes a chat request reply: a ushort code followed by remCd as one byte; getCode is 2561, that
 * is 2560 plus 1.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatReqMsg_10_1 {
		public ushort code;
		public byte remCd;

        public ChatReqMsg_10_1() {
        }
        public static int getCode() {
            return 2561; // ((10<<8)+1);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
      		remCd = proto_util.readUByte(msdata);
        }
    }
}
