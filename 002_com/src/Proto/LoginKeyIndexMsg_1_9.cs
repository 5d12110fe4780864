/*
 * Decodes a reply whose only field, needQueue, is read through readBool; getCode is 265, or 256
 * plus 9.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginKeyIndexMsg_1_9 {
		public bool needQueue;

        public LoginKeyIndexMsg_1_9() {
        }
        public static int getCode() {
            return 265; // ((1<<8)+9);
        }

        public void read(MemoryStream msdata) {
      		needQueue = proto_util.readBool(msdata);
        }
    }
}
