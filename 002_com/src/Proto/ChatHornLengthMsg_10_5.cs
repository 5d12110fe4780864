/*
 * Decodes a reply whose only field, length, is one unsigned byte, so it ranges from 0 to 255;
 * getCode is 2565.
 */
using System.IO;
using Proto;

namespace Proto {
    public class ChatHornLengthMsg_10_5 {
		public byte length;

        public ChatHornLengthMsg_10_5() {
        }
        public static int getCode() {
            return 2565; // ((10<<8)+5);
        }

        public void read(MemoryStream msdata) {
      		length = proto_util.readUByte(msdata);
        }
    }
}
