/*
 * Decodes a rejection reply that holds one byte code; getCode gives 260, which is (1<<8)+4.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginRejectMsg_1_4 {
		public byte code;

        public LoginRejectMsg_1_4() {
        }
        public static int getCode() {
            return 260; // ((1<<8)+4);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUByte(msdata);
        }
    }
}
