/*
 * Decodes a one-field reply: read takes a ushort code, and getCode returns 262, which is (1<<8)+6,
 * or 256 plus 6.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginClientInfoMsg_1_6 {
		public ushort code;

        public LoginClientInfoMsg_1_6() {
        }
        public static int getCode() {
            return 262; // ((1<<8)+6);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
        }
    }
}
