/*
 * Decodes a reply carrying a single byte code; getCode yields 264, that is 1 shifted left eight
 * bits plus 8.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginCmAlarmMsg_1_8 {
		public byte code;

        public LoginCmAlarmMsg_1_8() {
        }
        public static int getCode() {
            return 264; // ((1<<8)+8);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUByte(msdata);
        }
    }
}
